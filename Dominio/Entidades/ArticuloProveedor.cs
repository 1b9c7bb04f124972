/*
 * Holds a supplier reference and price row; the article and supplier are plain Id values, with no
 * navigation properties to load.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A supplier's reference and price for an article.</summary>
    [Tabla("ARTICULOPROVEEDOR", "APR", ConIdLocal = true)]
    public class ArticuloProveedor
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdArticulo { get; set; }
        public int IdProveedor { get; set; }
        public string Referencia { get; set; }
        public decimal Precio { get; set; }
    }
}
