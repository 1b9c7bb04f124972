namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A colour an article is offered in.</summary>
    [Tabla("ARTICULOCOLOR", "ACO")]
    public class ArticuloColor
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
