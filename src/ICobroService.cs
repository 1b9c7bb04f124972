/*
 * Declares cobro lookups: the filtered search returns CobroBusquedaRapidaDTO rows, while
 * ObtenerTodos returns full Cobro entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Cobro;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ICobroService
    {
        List<CobroBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<Cobro> ObtenerTodos();
    }
}
