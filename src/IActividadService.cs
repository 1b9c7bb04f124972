/*
 * Declares the Actividad service contract: a quick search driven by a filter string and a listing
 * of every record.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IActividadService
    {
        List<Actividad> BusquedaRapida(string filtro);
        List<Actividad> ObtenerTodos();
    }
}
