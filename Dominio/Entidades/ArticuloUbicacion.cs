namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A place in the warehouse where an article is kept.</summary>
    [Tabla("ARTICULOUBICACION", "AUB")]
    public class ArticuloUbicacion
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
