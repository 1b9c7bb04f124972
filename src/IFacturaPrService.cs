/*
 * Declares FacturaPr queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IFacturaPrService
    {
        List<FacturaPr> BusquedaRapida(string filtro);
        List<FacturaPr> ObtenerTodos();
    }
}
