/*
 * Holds a stock transfer mapped to TRASPASO with prefix TRA and ConIdLocal set; besides Id and
 * IdLocal it carries just its display code and notes.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A transfer of stock between locals.</summary>
    [Tabla("TRASPASO", "TRA", ConIdLocal = true)]
    public class Traspaso
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string Observaciones { get; set; }
    }
}
