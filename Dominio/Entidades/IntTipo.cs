namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A type of visit.</summary>
    [Tabla("INTTIPO", "ITT")]
    public class IntTipo
    {
        public int Id { get; set; }
    }
}
