/*
 * Declares the ArticuloCuentaContable contract: a quick search by filter string and a full listing
 * of entities.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloCuentaContableService
    {
        List<ArticuloCuentaContable> BusquedaRapida(string filtro);
        List<ArticuloCuentaContable> ObtenerTodos();
    }
}
