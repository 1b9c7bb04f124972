/*
 * A country with its name and Iso2 code; Empleado.IdPais points to it.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A country.</summary>
    [Tabla("PAIS", "PAI")]
    public class Pais
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Iso2 { get; set; }
    }
}
