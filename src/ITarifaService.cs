/*
 * Declares Tarifa queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ITarifaService
    {
        List<Tarifa> BusquedaRapida(string filtro);
        List<Tarifa> ObtenerTodos();
    }
}
