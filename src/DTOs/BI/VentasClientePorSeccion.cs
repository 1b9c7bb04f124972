/*
 * Groups one customer's VentaSeccion rows under its name; TotalVentas is set separately, not
 * computed from them.
 */
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    public class VentasClientePorSeccion
    {
        public int Id { get; set; }
        public string Cliente { get; set; }
        public List<VentaSeccion> Secciones { get; set; }
        public decimal TotalVentas { get; set; }
    }
}
