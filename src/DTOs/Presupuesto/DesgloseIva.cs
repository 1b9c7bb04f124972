namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    /// <summary>The amount of a document's lines at one VAT rate.</summary>
    public class DesgloseIva
    {
        public decimal TasaIva { get; set; }
        public decimal TotalIva { get; set; }
    }
}
