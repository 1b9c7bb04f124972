/*
 * Declares LAlbaranPr queries: the filtered BusquedaLista returns LAlbaranPrBusquedaRapidaDTO
 * rows, while ObtenerTodos returns LAlbaranPr entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.LAlbaranPr;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILAlbaranPrService
    {
        List<LAlbaranPrBusquedaRapidaDTO> BusquedaLista(string filtro);
        List<LAlbaranPr> ObtenerTodos();
    }
}
