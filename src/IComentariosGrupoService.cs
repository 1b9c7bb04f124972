using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Group comments; the connection string defaults to an empty string on the later methods.
    /// </summary>
    public interface IComentariosGrupoService
    {
        List<ComentariosGrupo> BusquedaRapida(string filtro);

        /// <summary>
        /// Obtiene todos los comentarios activos filtrados por idGrupo.
        /// </summary>
        /// <param name="idGrupo"> Si se indica filtra por idGrupo.</param>
        /// <returns>La lista con todos los registros de ComentariosGrupo (vacía si no hay ninguno).</returns>
        List<ComentariosGrupo> ObtenerGruposArticulos (int idGrupo, string conexionBd = "");

        /// <summary>
        /// Obtiene todos los comentarios activos.
        /// </summary>
        /// <returns>La lista con todos los registros de ComentariosGrupo (vacía si no hay ninguno).</returns>
        List<ComentariosGrupo> ObtenerTodos(string conexionBd = "");
	}
}
