/*
 * Declares LPedidoPr queries: the filtered BusquedaLista returns LPedidoPrBusquedaRapidaDTO rows,
 * while ObtenerTodos returns LPedidoPr entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.LPedidoPr;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILPedidoPrService
    {
        List<LPedidoPrBusquedaRapidaDTO> BusquedaLista(string filtro);
        List<LPedidoPr> ObtenerTodos();
    }
}
