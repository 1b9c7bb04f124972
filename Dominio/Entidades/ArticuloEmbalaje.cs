namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A packaging an article is sold in.</summary>
    [Tabla("ARTICULOEMBALAJE", "AEM")]
    public class ArticuloEmbalaje
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
