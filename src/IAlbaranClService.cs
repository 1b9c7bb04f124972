/*
 * Declares the AlbaranCl contract: a quick search that returns AlbaranClBusquedaRapidaDTO rows
 * rather than entities, and a listing of all entities.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.AlbaranCl;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IAlbaranClService
    {
        List<AlbaranClBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<AlbaranCl> ObtenerTodos();
    }
}
