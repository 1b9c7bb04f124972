/*
 * Declares Iva queries: a filtro search and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IIvaService
    {
        List<Iva> BusquedaRapida(string filtro);
        List<Iva> ObtenerTodos();
    }
}
