/*
 * Holds three decimal totals, Ventas, CosteVentas and MargenBruto, and a second value suffixed Ant
 * for each.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    public class TotalesVentasBI
    {
        public decimal Ventas { get; set; }
        public decimal CosteVentas { get; set; }
        public decimal MargenBruto { get; set; }
        public decimal VentasAnt { get; set; }
        public decimal CosteVentasAnt { get; set; }
        public decimal MargenBrutoAnt { get; set; }
    }
}
