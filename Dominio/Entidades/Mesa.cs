namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A table of a dining room (Salon, with its local), served as the site Obra IdObra of the same local.</summary>
    [Tabla("MESA", "MES")]
    public class Mesa
    {
        public int Id { get; set; }
        public int IdSalon { get; set; }
        public int IdLocal { get; set; }
        public int IdObra { get; set; }
    }
}
