namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A customer's line of business.</summary>
    [Tabla("ACTIVIDAD", "ACT")]
    public class Actividad
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
