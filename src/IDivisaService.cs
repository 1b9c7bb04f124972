/*
 * Declares Divisa queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IDivisaService
    {
        List<Divisa> BusquedaRapida(string filtro);
        List<Divisa> ObtenerTodos();
    }
}
