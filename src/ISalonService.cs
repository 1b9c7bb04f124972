/*
 * Declares a single Salon list query that takes an optional conexionBd.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ISalonService
    {
        List<Salon> ObtenerTodos(string conexionBd = "");
    }
}
