namespace VeltaVik.GarlaTo.Servicios.DTOs.Marcas
{
    /// <summary>A brand for the web shop: active when one of its articles is on the web and in use.</summary>
    public class MarcaDTO
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public bool ActivaWeb { get; set; }
        public string Imagen { get; set; }
    }
}
