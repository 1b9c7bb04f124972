namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A customer's time bonus: Cantidad is the time left.</summary>
    [Tabla("BONOCLIENTE", "BCL", ConIdLocal = true)]
    public class BonoCliente
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public decimal Cantidad { get; set; }
    }
}
