using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Colour lookups.
    /// </summary>
    public interface IColoresService
    {
        List<Colores> ObtenerTodos();

        /// <summary>
        /// Obtiene todos los colores con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Si se indica filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de colores (vacía si no hay ninguno).</returns>
        List<Colores> Obtener(string fechaModificacion, string conexionBd);
    }
}
