namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A mode of visit.</summary>
    [Tabla("INTMODO", "ITM")]
    public class IntModo
    {
        public int Id { get; set; }
    }
}
