namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A group of comments; the general ones ('S') go with every article.</summary>
    [Tabla("COMENTARIOS_GRUPO", "CGP")]
    public class ComentariosGrupo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string EsGeneral { get; set; } = "N";
    }
}
