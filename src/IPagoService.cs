/*
 * Declares Pago queries: the filtered search returns PagoBusquedaRapidaDTO rows, while
 * ObtenerTodos returns full Pago entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Pago;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IPagoService
    {
        List<PagoBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<Pago> ObtenerTodos();
    }
}
