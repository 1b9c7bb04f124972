/*
 * Declares Gasto queries: a filtro search and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IGastoService
    {
        List<Gasto> BusquedaRapida(string filtro);
        List<Gasto> ObtenerTodos();
    }
}
