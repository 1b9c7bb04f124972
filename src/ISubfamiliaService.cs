using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Subfamilia;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Subfamilies; the web listing returns DTOs.
    /// </summary>
    public interface ISubfamiliaService
    {
        List<Subfamilia> BusquedaRapida(string filtro);
        List<Subfamilia> ObtenerTodos();

        /// <summary>
        /// Obtiene todas las subfarmilas con pedienteWeb en true.
        /// </summary>
        /// <returns>La lista con todos los registros de subfamilias (vacía si no hay ninguno).</returns>
        List<SubfamiliaDTO> ObtenerActivasWeb(string conexionBd = "");

        /// <summary>
        /// Obtiene todas las subfamilias con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Si se indica filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de subfamilia (vacía si no hay ninguno).</returns>
        List<Subfamilia> Obtener(string fechaModificacion = "", string conexionBd = "");
    }
}
