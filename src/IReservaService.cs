/*
 * Declares Reserva queries: the filtered search returns ReservaBusquedaRapidaDTO rows, while
 * ObtenerTodos returns full Reserva entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Reserva;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IReservaService
    {
        List<ReservaBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<Reserva> ObtenerTodos();
    }
}
