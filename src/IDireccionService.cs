/*
 * Declares Direccion lookups, either by idPropietario and idLocal on a given conexionBd or with no
 * arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IDireccionService
    {
        List<Direccion> ObtenerPorPropietarioYLocal(int idPropietario, int idLocal, string conexionBd);
        List<Direccion> ObtenerTodos();

    }
}
