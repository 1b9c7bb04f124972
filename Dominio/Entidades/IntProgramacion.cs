/*
 * The scheduling row of a visit, reached through Intervencion.IdIntProgramacion.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A visit's scheduling.</summary>
    [Tabla("INTPROGRAMACION", "ITP")]
    public class IntProgramacion
    {
        public int Id { get; set; }
    }
}
