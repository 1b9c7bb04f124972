namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    /// <summary>The customer of a web order; IdClienteWeb is the shop's id for it.</summary>
    public class ClienteDTO
    {
        public string IdClienteWeb { get; set; }
        public string Nif { get; set; }
        public string Nombre { get; set; }
        public string NombreComercial { get; set; }
        public string Email { get; set; }
    }
}
