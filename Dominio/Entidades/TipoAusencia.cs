namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A kind of absence an employee clocks.</summary>
    [Tabla("TIPOAUSENCIA", "TAU", ConIdLocal = true)]
    public class TipoAusencia
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Nombre { get; set; }
    }
}
