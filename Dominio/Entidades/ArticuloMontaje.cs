/*
 * Holds one assembly row tied to an article through IdArticulo.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>An assembly an article needs.</summary>
    [Tabla("ARTICULOMONTAJE", "AMO")]
    public class ArticuloMontaje
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
