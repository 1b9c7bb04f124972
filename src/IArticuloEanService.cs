/*
 * Declares the ArticuloEan contract: a quick search by filter string and a full listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloEanService
    {
        List<ArticuloEan> BusquedaRapida(string filtro);
        List<ArticuloEan> ObtenerTodos();
    }
}
