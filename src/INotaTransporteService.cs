/*
 * Declares NotaTransporte queries: a search by filtro string and an unfiltered list.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface INotaTransporteService
    {
        List<NotaTransporte> BusquedaRapida(string filtro);
        List<NotaTransporte> ObtenerTodos();
    }
}
