/*
 * Declares Inventario queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IInventarioService
    {
        List<Inventario> BusquedaRapida(string filtro);
        List<Inventario> ObtenerTodos();
    }
}
