/*
 * ClienteService's Consulta projection fills all six fields from a Cliente entity for its quick
 * search and ObtenerPorId.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.Cliente
{
    /// <summary>A customer as the look-ups show it.</summary>
    public class ClienteConsultaDTO
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Nif { get; set; }
        public string Nombre { get; set; }
        public string NombreComercial { get; set; }
        public string Email { get; set; }
    }
}
