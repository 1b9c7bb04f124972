using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Regularizacion
{
    /// <summary>A stock adjustment found by the quick search, with its employee's and local's short names.</summary>
    public class RegularizacionBusquedaRapidaDTO
    {
        public string CodigoVisualizacion { get; set; }
        public string Motivo { get; set; }
        public string Empleado { get; set; }
        public string Local { get; set; }
        public DateTime? Fecha { get; set; }
    }
}
