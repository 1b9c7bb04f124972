using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    /// <summary>
    /// A web shop order as it arrives to be imported as a budget: dates as text in the current
    /// culture, amounts as the shop sent them.
    /// </summary>
    public class PresupuestoDTO
    {
        public int IdPedidoWeb { get; set; }
        public string FechaTexto { get; set; }
        public ClienteDTO Cliente { get; set; }
        public DireccionDTO DireccionEnvio { get; set; }
        public DireccionDTO DireccionFacturacion { get; set; }
        public decimal TotalBase { get; set; }
        public decimal TotalDto { get; set; }
        public decimal TotalPedido { get; set; }
        public decimal Portes { get; set; }
        public string Observaciones { get; set; }
        public List<LineaPresupuestoDTO> Lineas { get; set; }
        public List<CobroDTO> Cobros { get; set; }
    }
}
