using VeltaVik.GarlaTo.Dominio.Entidades;
using System;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Servicios.DTOs.Agenda;
using VeltaVik.GarlaTo.Servicios.DTOs.Reparacion;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Repairs and the technician agenda.
    /// </summary>
    public interface IReparacionService
    {
        /// <summary>
        /// Obtiene todas las reparaciones del técnico indicado ordenadas por hora.
        /// </summary>
        /// <param name="idTecnico">El técnico a obtener.</param>
        /// <param name="fecha">La fecha para obtener las reparaciones.</param>
        /// <param name="filtro">El filtro que se aplicará sobre si la reparación se ha de mostrar en la agenda.</param>
        /// <returns>La lista de reparaciones del técnico mandado.</returns>               
        List<ReparacionDTO> ObtenerReparaciones(int idTecnico, DateTime fecha, int filtro, string conexionBd = "");

        /// <summary>
        /// Actualiza la reparación correspondiente a la mandada por parámetros y devuelve errores o no.
        /// </summary>
        /// <param name="rep">La reparación con los datos editados y la referencia (id e idLocal) a la reparación original a editar.</param>
        /// <returns>Se indica con 1 si se ha modificado correctamente, o que no se cumple alguna de las condiciones para ser editada (estar ocupada, no existir, etc.). Devuelve 0 en caso de error.</returns>
        int ActualizarReparacion(ReparacionDTO rep, string conexionBd = "");

        /// <summary>
        /// Cierra la reparacion indicada por el id y el idLocal.
        /// </summary>
        /// <param name="id">El id de la reparacion a cerrar.</param>
        /// <param name="idLocal">El id local de la reparacion a cerrar.</param>
        /// <returns>Se indica con 1 si se ha modificado correctamente. Se indica con 0 en caso de error. Se indica con 2 en caso de que la reparacion no exista o ya este cerrada</returns>
        int CerrarReparacion(int id, int idLocal, string conexionBd = "");

        /// <summary>
        /// Obtiene todos las reparaciones sin filtrar, con todos los datos formateados.
        /// </summary>
        /// <returns>La lista con todos los registros de reparaciones (vacía si no hay ninguno).</returns>
        List<Reparacion> ObtenerTodos();

        /// <summary>
        /// Crea una lista DTO simulada con la información del reparacion cuyo nombre coincida con la subString que se manda como filtro.
        /// </summary>
        /// <param name="filtro">El filtro.</param>
        /// <returns>La lista DTO de reparaciones</returns>
        List<ReparacionBusquedaRapidaDTO> BusquedaRapida(string filtro);

        /// <summary>
        /// Pone la reparacion indicada por el id y el idLocal a "En proceso" y le asigna el técnico correspondiente
        /// </summary>
        /// <param name="idReparacion">El id de la reparación a asignar.</param>
        /// <param name="idLocal">El id local de la reparación a asignar.</param>
        /// <param name="idTecnico">El id del técnico a asignar.</param>
        /// <returns>Se indica con true en caso de error y demás fallos</returns>
        bool AsignarReparacionTecnico(int idReparacion, int idLocal, int idTecnico);
    }
}
