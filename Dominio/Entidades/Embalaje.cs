/*
 * Holds a packaging row with its name, its weight and its length, width and height as decimals.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A packaging an article is kept in.</summary>
    [Tabla("EMBALAJE", "EMB")]
    public class Embalaje
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public decimal Peso { get; set; }
        public decimal Largo { get; set; }
        public decimal Ancho { get; set; }
        public decimal Alto { get; set; }
    }
}
