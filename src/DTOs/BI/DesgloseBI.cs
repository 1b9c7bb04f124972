/*
 * Holds one row of a sales and profit breakdown that compares current figures with previous ones,
 * all as plain decimals. No property is computed here, so the producer must fill the variation,
 * share and margin values so that they match the amounts.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    public class DesgloseBI
    {
        public int Id { get; set; }
        public string Titulo { get; set; }
        public decimal ImporteVentas { get; set; }
        public decimal ImporteVentasAnterior { get; set; }
        public decimal ImporteVariacionVentas { get; set; }
        public decimal PorcentajeVariacionVentas { get; set; }
        public decimal TotalPorcentajeVentas { get; set; }
        public decimal TotalPorcentajeVentasAnterior { get; set; }
        public decimal ImporteBeneficios { get; set; }
        public decimal ImporteBeneficiosAnterior { get; set; }
        public decimal ImporteVariacionBeneficios { get; set; }
        public decimal PorcentajeVariacionBeneficios { get; set; }
        public decimal TotalPorcentajeBeneficios { get; set; }
        public decimal TotalPorcentajeBeneficiosAnterior { get; set; }
        /// <summary>
        /// The margin percentages sit beside the sales and profit amounts but are not derived from
        /// them in this class.
        /// </summary>
        public decimal PorcentajeMargen { get; set; }
        public decimal PorcentajeMargenAnterior { get; set; }
    }
}
