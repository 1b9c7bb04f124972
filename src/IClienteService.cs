using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Cliente;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Customer lookups; some methods take an explicit connection string and others do not.
    /// </summary>
    public interface IClienteService
    {
        /// <summary>
        /// conexionBd is required here, with no default.
        /// </summary>
        List<ClienteConsultaDTO> BusquedaRapida(string filtro, string conexionBd);

        /// <summary>
        /// Obtiene todos los clientes sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de Cliente (vacía si no hay ninguno).</returns>
		List<Cliente> ObtenerTodos();

        /// <summary>
		/// Obtiene todos los clientes cuyo campo tienda_web sea true.
		/// </summary>
		/// <returns>La lista con todos los registros de Cliente (vacía si no hay ninguno).</returns>
		List<Cliente> ObtenerClientesWeb(string conexionBd);

        /// <summary>
        /// Returns a DTO rather than the Cliente entity returned by the list methods.
        /// </summary>
        ClienteConsultaDTO ObtenerPorId(int id);
    }
}
