/*
 * Declares LPiezas queries: the filtered BusquedaLista returns LPiezasBusquedaRapidaDTO rows,
 * while ObtenerTodos returns entities.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.LPiezas;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILPiezasService
    {
        List<LPiezasBusquedaRapidaDTO> BusquedaLista(string filtro);
        List<LPiezas> ObtenerTodos();
    }
}
