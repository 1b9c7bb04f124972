namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>An account an article is booked to.</summary>
    [Tabla("ARTICULOCUENTACONTABLE", "ACC")]
    public class ArticuloCuentaContable
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public string Nombre { get; set; }
    }
}
