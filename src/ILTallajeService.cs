using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Sizing lines.
    /// </summary>
    public interface ILTallajeService
    {
        List<LTallaje> BusquedaRapida(string filtro);
        List<LTallaje> ObtenerTodos();

        /// <summary>
        /// Obtiene todas las LTallajes con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de LTallaje (vacía si no hay ninguno).</returns>
        List<LTallaje> Obtener(string fechaModificacion, string conexionBd);
    }
}
