using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Comment lookups by group.
    /// </summary>
    public interface IComentariosService
    {
        /// <summary>
        /// Obtiene todos los comentarios filtrados por idGrupo.
        /// </summary>
        /// <param name="idGrupo"> Obligatorio, idGrupo.</param>
        /// <returns>La lista con todos los registros de Comentarios (vacía si no hay ninguno).</returns>
        List<Comentarios> ObtenerComentarios(int idGrupo, string conexionBd = "");
    }
}
