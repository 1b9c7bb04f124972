namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>An extra EAN barcode of an article.</summary>
    [Tabla("ARTICULOEAN", "AEA")]
    public class ArticuloEan
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string CodigoEan { get; set; }
    }
}
