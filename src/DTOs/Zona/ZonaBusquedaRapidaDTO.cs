namespace VeltaVik.GarlaTo.Servicios.DTOs.Zona
{
    /// <summary>A zone found by the quick search, with its agent's short name ("" when it has none).</summary>
    public class ZonaBusquedaRapidaDTO
    {
        public int Codigo { get; set; }
        public string Nombre { get; set; }
        public decimal Km { get; set; }
        public string Agente { get; set; }
    }
}
