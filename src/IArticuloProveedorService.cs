/*
 * Declares the ArticuloProveedor contract: a quick search by filter string and a full entity
 * listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloProveedorService
    {
        List<ArticuloProveedor> BusquedaRapida(string filtro);
        List<ArticuloProveedor> ObtenerTodos();
    }
}
