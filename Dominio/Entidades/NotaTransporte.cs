/*
 * A transport note between locals, with a display code and free-text remarks.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A transport note of goods between locals.</summary>
    [Tabla("NOTATRANSPORTE", "NTR", ConIdLocal = true)]
    public class NotaTransporte
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string Observaciones { get; set; }
    }
}
