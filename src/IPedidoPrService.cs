using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.PedidoPr;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Supplier orders.
    /// </summary>
    public interface IPedidoPrService
    {
        List<PedidoPrBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<PedidoPr> ObtenerTodos();
        /// <summary>
        /// Returns the search DTO, not the PedidoPr entity.
        /// </summary>
        PedidoPrBusquedaRapidaDTO ObtenerPorId(int id);

        /// <summary>
        /// Obtiene los pedidos pendientes.
        /// </summary>
        /// <returns>La lista de pedidos pendientes</returns>
        List<PedidoPr> ObtenerPendientes(string conexionBd = "");
    }
}
