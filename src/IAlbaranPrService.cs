/*
 * Declares the AlbaranPr contract: quick search and lookup by id both return
 * AlbaranPrBusquedaRapidaDTO, while ObtenerTodos returns entities.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.AlbaranPr;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IAlbaranPrService
    {
        List<AlbaranPrBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<AlbaranPr> ObtenerTodos();
        AlbaranPrBusquedaRapidaDTO ObtenerPorId(int id);
    }
}
