namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A sales zone, with its distance and its agent.</summary>
    [Tabla("ZONA", "ZON")]
    public class Zona
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public decimal Km { get; set; }
        public int IdAgente { get; set; }
    }
}
