/*
 * Declares the ArticuloTalla contract: a quick search by filter string and a full listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloTallaService
    {
        List<ArticuloTalla> BusquedaRapida(string filtro);
        List<ArticuloTalla> ObtenerTodos();
    }
}
