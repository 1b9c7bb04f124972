namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A line of a booking; it shares its booking's IdLocal.</summary>
    [Tabla("LRESERVA", "LRE", ConIdLocal = true)]
    public class LReserva
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdReserva { get; set; }
        public string Descripcion { get; set; }
        public decimal Cantidad { get; set; }
    }
}
