/*
 * Declares Empresa queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IEmpresaService
    {
        List<Empresa> BusquedaRapida(string filtro);
        List<Empresa> ObtenerTodos();
    }
}
