/*
 * Declares LReparacion queries: the filtered BusquedaLista returns LReparacionBusquedaRapidaDTO
 * rows, while ObtenerTodos returns LReparacion entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.LReparacion;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILReparacionService
    {
        List<LReparacionBusquedaRapidaDTO> BusquedaLista(string filtro);
        List<LReparacion> ObtenerTodos();
    }
}
