using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Familia;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Families; the web methods return DTOs, while Obtener returns entities.
    /// </summary>
    public interface IFamiliaService
    {
        List<Familia> BusquedaRapida(string filtro);
        /// <summary>
        /// Returns DTOs, unlike the entity-based BusquedaRapida.
        /// </summary>
        List<FamiliaDTO> ObtenerTodos(string conexionBd = "");

        /// <summary>
        /// Obtiene todas las familias con pedienteWeb en true.
        /// </summary>
        /// <returns>La lista con todos los registros de familias (vacía si no hay ninguno).</returns>
        List<FamiliaDTO> ObtenerActivasWeb(string conexionBd = "");

        /// <summary>
        /// Obtiene todos las familias con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Si se indica filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de familia (vacía si no hay ninguno).</returns>
        List<Familia> Obtener(string fechaModificacion = "", string conexionBd = "");
    }
}
