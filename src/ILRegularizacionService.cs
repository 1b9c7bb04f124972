/*
 * Declares LRegularizacion queries: BusquedaLista taking a filtro string, and ObtenerTodos with no
 * arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILRegularizacionService
    {
        List<LRegularizacion> BusquedaLista(string filtro);
        List<LRegularizacion> ObtenerTodos();
    }
}
