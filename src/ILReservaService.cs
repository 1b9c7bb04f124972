/*
 * Declares LReserva queries: the filtered BusquedaLista returns LReservaBusquedaRapidaDTO rows,
 * while ObtenerTodos returns LReserva entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.LReserva;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILReservaService
    {
        List<LReservaBusquedaRapidaDTO> BusquedaLista(string filtro);
        List<LReserva> ObtenerTodos();
    }
}
