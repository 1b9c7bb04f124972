/*
 * Declares LTraspaso queries: BusquedaLista by filtro string, and ObtenerTodos with no arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILTraspasoService
    {
        List<LTraspaso> BusquedaLista(string filtro);
        List<LTraspaso> ObtenerTodos();
    }
}
