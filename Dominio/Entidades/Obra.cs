namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A site of a customer; in the restaurant, a table.</summary>
    [Tabla("OBRA", "OBR", ConIdLocal = true)]
    public class Obra
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Nombre { get; set; }
    }
}
