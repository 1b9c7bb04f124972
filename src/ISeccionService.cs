using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Secciones;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Sections; the web listing returns DTOs.
    /// </summary>
    public interface ISeccionService
    {
        List<Seccion> BusquedaRapida(string filtro);
        List<Seccion> ObtenerTodos();

		/// <summary>
		/// Obtiene todas las secciones con pedienteWeb en true.
		/// </summary>
		/// <returns>La lista con todos los registros de seccion (vacía si no hay ninguno).</returns>
		List<SeccionDTO> ObtenerActivasWeb(string conexionBd = "");

        /// <summary>
        /// Obtiene todas las secciones con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Si se indica filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de secciones (vacía si no hay ninguno).</returns>
        List<Seccion> Obtener(string fechaModificacion = "", string conexionBd = "");
    }
}
