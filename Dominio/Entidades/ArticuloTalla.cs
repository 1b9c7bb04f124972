namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A size an article comes in.</summary>
    [Tabla("ARTICULOTALLA", "ATA")]
    public class ArticuloTalla
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
