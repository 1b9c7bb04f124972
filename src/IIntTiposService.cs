using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Intervention types.
    /// </summary>
    public interface IIntTiposService
    {
        /// <summary>
        /// Obtiene todos los tipos de intervención sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de tipos (vacía si no hay ninguno).</returns>
        List<IntTipo> ObtenerTodos(string conexionBd);
    }
}
