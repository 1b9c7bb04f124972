using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Intervention modes.
    /// </summary>
    public interface IIntModoService
    {
        /// <summary>
        /// Obtiene todos los modos de intervención sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de modos (vacía si no hay ninguno).</returns>
        List<IntModo> ObtenerTodos(string conexionBd);
    }
}
