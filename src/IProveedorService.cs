/*
 * Declares Proveedor queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IProveedorService
    {
        List<Proveedor> BusquedaRapida(string filtro);
        List<Proveedor> ObtenerTodos();
    }
}
