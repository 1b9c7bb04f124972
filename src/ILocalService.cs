using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;


namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Local lookups.
    /// </summary>
    public interface ILocalService
    {
        List<Local> BusquedaRapida(string filtro);

        /// <summary>
        /// Obtiene todas las locales sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de locales (vacía si no hay ninguno).</returns>
        List<Local> ObtenerTodos();
    }
}
