namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>How a visit's time is applied; EsBono 'S': taken off the customer's time bonus.</summary>
    [Tabla("INT_TIEMPOA", "ITA")]
    public class Int_TiempoA
    {
        public int Id { get; set; }
        public string EsBono { get; set; } = "N";
    }
}
