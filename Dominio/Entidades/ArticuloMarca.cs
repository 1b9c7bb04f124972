namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A brand an article is sold under.</summary>
    [Tabla("ARTICULOMARCA", "AMA")]
    public class ArticuloMarca
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
