/*
 * Declares the ArticuloUnidad contract: a quick search by filter string and a full entity listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloUnidadService
    {
        List<ArticuloUnidad> BusquedaRapida(string filtro);
        List<ArticuloUnidad> ObtenerTodos();
    }
}
