/*
 * Province as a plain data object mapped to PROVINCIA with prefix PRV; IdPais holds its country's
 * number.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A province of a country.</summary>
    [Tabla("PROVINCIA", "PRV")]
    public class Provincia
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public int IdPais { get; set; }
    }
}
