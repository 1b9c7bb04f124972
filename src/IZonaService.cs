/*
 * Declares Zona queries: the filtered search returns ZonaBusquedaRapidaDTO rows, while
 * ObtenerTodos returns full Zona entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Zona;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IZonaService
    {
        List<ZonaBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<Zona> ObtenerTodos();
    }
}
