/*
 * One section's row: an Id, the section's name, and its sale, profit and margin amounts.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    public class VentaSeccion
    {
        public int Id { get; set; }
        public string Seccion { get; set; }
        public decimal Venta { get; set; }
        public decimal Beneficio { get; set; }
        public decimal Margen { get; set; }
    }
}
