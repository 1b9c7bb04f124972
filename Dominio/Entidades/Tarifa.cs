/*
 * Price list as a plain data object mapped to TARIFA with prefix TAR.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A price list.</summary>
    [Tabla("TARIFA", "TAR")]
    public class Tarifa
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
