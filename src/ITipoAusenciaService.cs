using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Absence types.
    /// </summary>
    public interface ITipoAusenciaService
    {
        /// <summary>
        /// Obtiene todos los tipos de ausencia sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de tipos de ausencia (vacía si no hay ninguno).</returns>
        List<TipoAusencia> ObtenerTodos();
    }
}
