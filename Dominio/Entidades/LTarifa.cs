namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>The price of an article in a rate of a local; IdEmpresa 0 applies to every company.</summary>
    [Tabla("LTARIFA", "LTF")]
    public class LTarifa
    {
        public int Id { get; set; }
        public int IdTarifa { get; set; }
        public int IdLocal { get; set; }
        public int IdArticulo { get; set; }
        public int IdEmpresa { get; set; }
        public decimal Pvp { get; set; }
    }
}
