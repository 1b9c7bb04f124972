/*
 * Declares LPresupuesto queries: BusquedaLista by filtro string, and ObtenerTodos with no
 * arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILPresupuestoService
    {
        List<LPresupuesto> BusquedaLista(string filtro);
        List<LPresupuesto> ObtenerTodos();
    }
}
