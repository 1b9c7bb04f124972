namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A unit an article is counted in.</summary>
    [Tabla("ARTICULOUNIDAD", "AUN")]
    public class ArticuloUnidad
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
