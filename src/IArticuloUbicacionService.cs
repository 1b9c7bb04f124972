/*
 * Declares the ArticuloUbicacion contract: a quick search by filter string and a full entity
 * listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloUbicacionService
    {
        List<ArticuloUbicacion> BusquedaRapida(string filtro);
        List<ArticuloUbicacion> ObtenerTodos();
    }
}
