/*
 * Declares LExistencia queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILExistenciaService
    {
        List<LExistencia> BusquedaRapida(string filtro);
        List<LExistencia> ObtenerTodos();
    }
}
