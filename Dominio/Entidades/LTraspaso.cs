/*
 * A stock transfer line, tied to its transfer by IdTraspaso and carrying a description.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A line of a stock transfer.</summary>
    [Tabla("LTRASPASO", "LTR", ConIdLocal = true)]
    public class LTraspaso
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdTraspaso { get; set; }
        public string Descripcion { get; set; }
    }
}
