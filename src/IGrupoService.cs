/*
 * Declares Grupo queries: a filtro search and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IGrupoService
    {
        List<Grupo> BusquedaRapida(string filtro);
        List<Grupo> ObtenerTodos();
    }
}
