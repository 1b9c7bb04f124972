namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    /// <summary>A payment of a web order; TipoFormaPago is the shop's payment method code, as text.</summary>
    public class CobroDTO
    {
        public string FechaVencimientoTexto { get; set; }
        public decimal Importe { get; set; }
        public string TipoFormaPago { get; set; }
    }
}
