namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A VAT type; its rates over time are IvaTasa rows.</summary>
    [Tabla("IVA", "IVA")]
    public class Iva
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
