/*
 * Declares two CuentaContable queries, one taking a filtro string and one taking no arguments.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface ICuentaContableService
    {
        List<CuentaContable> BusquedaRapida(string filtro);
        List<CuentaContable> ObtenerTodos();
    }
}
