/*
 * Declares the ArticuloMontaje contract: a quick search by filter string and a full entity
 * listing.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloMontajeService
    {
        List<ArticuloMontaje> BusquedaRapida(string filtro);
        List<ArticuloMontaje> ObtenerTodos();
    }
}
