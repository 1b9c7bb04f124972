/*
 * A line of a stock adjustment, tied to its header by IdRegularizacion and carrying a description.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A line of a stock adjustment.</summary>
    [Tabla("LREGULARIZACION", "LRG", ConIdLocal = true)]
    public class LRegularizacion
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdRegularizacion { get; set; }
        public string Descripcion { get; set; }
    }
}
