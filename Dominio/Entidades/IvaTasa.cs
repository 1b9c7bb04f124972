namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A rate of a VAT type; the latest row of a type is its current rate.</summary>
    [Tabla("IVATASA", "IVT")]
    public class IvaTasa
    {
        public int Id { get; set; }
        public int IdIva { get; set; }
        public decimal TasaIva { get; set; }
    }
}
