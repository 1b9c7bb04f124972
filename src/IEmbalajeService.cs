/*
 * Declares Embalaje queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IEmbalajeService
    {
        List<Embalaje> BusquedaRapida(string filtro);
        List<Embalaje> ObtenerTodos();
    }
}
