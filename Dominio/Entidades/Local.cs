namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A local (shop, office or warehouse) of a company.</summary>
    [Tabla("LOCAL", "LOC")]
    public class Local
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string Sh { get; set; }
        public string Nombre { get; set; }
    }
}
