namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A ready-made comment for sale lines, in a comment group.</summary>
    [Tabla("COMENTARIOS", "COM")]
    public class Comentarios
    {
        public int Id { get; set; }
        public int IdGrupo { get; set; }
        public string Nombre { get; set; }
    }
}
