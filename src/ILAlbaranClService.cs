/*
 * Declares LAlbaranCl queries: BusquedaLista taking a filtro string, and ObtenerTodos with no
 * arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ILAlbaranClService
    {
        List<LAlbaranCl> BusquedaLista(string filtro);
        List<LAlbaranCl> ObtenerTodos();
    }
}
