/*
 * Declares the ArticuloMarca contract: a quick search by filter string and a full listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloMarcaService
    {
        List<ArticuloMarca> BusquedaRapida(string filtro);
        List<ArticuloMarca> ObtenerTodos();
    }
}
