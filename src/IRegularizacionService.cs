/*
 * Declares Regularizacion queries: the filtered search returns RegularizacionBusquedaRapidaDTO
 * rows, while ObtenerTodos returns full Regularizacion entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Regularizacion;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IRegularizacionService
    {
        List<RegularizacionBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<Regularizacion> ObtenerTodos();
    }
}
