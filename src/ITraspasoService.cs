/*
 * Declares Traspaso queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ITraspasoService
    {
        List<Traspaso> BusquedaRapida(string filtro);
        List<Traspaso> ObtenerTodos();
    }
}
