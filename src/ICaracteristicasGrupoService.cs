/*
 * Declares two CaracteristicasGrupo queries, one narrowed by a filtro string and one with no
 * arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ICaracteristicasGrupoService
    {
        List<CaracteristicasGrupo> BusquedaRapida(string filtro);
        List<CaracteristicasGrupo> ObtenerTodos();
    }
}
