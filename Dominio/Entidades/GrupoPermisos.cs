namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>An employees' permission group: Permisos holds one 'S'/'N' flag per position.</summary>
    [Tabla("GRUPOPERMISOS", "GPE")]
    public class GrupoPermisos
    {
        public int Id { get; set; }
        public string Permisos { get; set; }
    }
}
