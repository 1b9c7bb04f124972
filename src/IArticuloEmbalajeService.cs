/*
 * Declares the ArticuloEmbalaje contract: a quick search by filter string and a full entity
 * listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloEmbalajeService
    {
        List<ArticuloEmbalaje> BusquedaRapida(string filtro);
        List<ArticuloEmbalaje> ObtenerTodos();
    }
}
