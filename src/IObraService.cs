/*
 * Declares three Obra queries: ObtenerMesasPorSalon narrowed by idSalon and idLocal, ObtenerMesas
 * and ObtenerTodos. Each takes an optional conexionBd.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IObraService
    {
        List<Obra> ObtenerMesasPorSalon(int idSalon, int idLocal, string conexionBd = "");
        List<Obra> ObtenerMesas(string conexionBd = "");
        List<Obra> ObtenerTodos(string conexionBd = "");
    }
}
