namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A dining room of a local.</summary>
    [Tabla("SALON", "SAL", ConIdLocal = true)]
    public class Salon
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Nombre { get; set; }
    }
}
