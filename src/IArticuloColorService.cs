/*
 * Declares the ArticuloColor contract: a quick search by filter string and a full listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloColorService
    {
        List<ArticuloColor> BusquedaRapida(string filtro);
        List<ArticuloColor> ObtenerTodos();
    }
}
