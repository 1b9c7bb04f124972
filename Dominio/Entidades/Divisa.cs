/*
 * Holds a currency row: its Id and its name.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A currency.</summary>
    [Tabla("DIVISA", "DIV")]
    public class Divisa
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
