namespace VeltaVik.GarlaTo.Servicios.DTOs.Subfamilia
{
    /// <summary>A subfamily for the web shop, with its family: active when one of its articles is on the web and in use.</summary>
    public class SubfamiliaDTO
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public bool ActivaWeb { get; set; }
        public string Imagen { get; set; }
        public int IdFamilia { get; set; }
    }
}
