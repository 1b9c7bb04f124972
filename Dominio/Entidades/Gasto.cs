/*
 * A kind of expense, identified by Id and named.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A kind of expense.</summary>
    [Tabla("GASTO", "GAS")]
    public class Gasto
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
