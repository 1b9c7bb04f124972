namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    /// <summary>A line of a web order; Iva is the VAT rate in percent.</summary>
    public class LineaPresupuestoDTO
    {
        public int IdArticulo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Iva { get; set; }
        public decimal TasaDto { get; set; }
        public decimal ImporteTotal { get; set; }
        public int IdTallaje { get; set; }
        public int IdLTallaje { get; set; }
        public int IdColor { get; set; }
        public int IdTemporada { get; set; }
    }
}
