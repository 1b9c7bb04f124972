using System;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Intervenciones;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Field interventions; records are keyed by id plus idLocal.
    /// </summary>
    public interface IIntervencionesService
    {
        /// <summary>
        /// Crea una nueva Intervencion activa con la hora de inicio en al hora del servidor, el Tecnico indicado y el cliente también
        /// </summary>
        /// <param name="idTecnico">El id del técnico nuevo</param>
        /// <param name="idCliente">El id del cliente</param>
        /// <param name="idLocalCliente">El id local del cliente</param>
        /// <param name="idDireccion">El id de la dirección</param>
        /// <param name="idLocalDireccion">El id local de la dirección</param>
        /// <param name="horaInicio">La hora de inicio de la llamada en formato string HH:mm</param>
        /// <param name="idTipo">El id del tipo de Intervencion</param>
        /// <returns>La Intervencion activa recién creada o null si no se pudo crear.</returns>
        Intervencion NuevaIntervencion(int idTecnico, int idCliente, int idLocalCliente, int idDireccion, int idLocalDireccion, string horaInicio, int idTipo, string conexionBd = "");

        /// <summary>
        /// Actualiza la intervención correspondiente a la mandada por parámetros y devuelve errores o no.
        /// </summary>
        /// <param name="inter">La intervencion con los datos editados.</param>
        /// <returns>Se indica con 1 si se ha modificado correctamente, o que no se cumple alguna de las condiciones para ser editada (estar ocupada, no existir, etc.). Devuelve 0 en caso de error.</returns>
        int ActualizarIntervencion(Intervencion inter, string conexionBd = "");

        /// <summary>
        /// Obtiene la intervención con el id y idLocal infttregados como parámetroz
        /// </summary>
        /// <param name="idDoc">El id de la intervención. </param>
        /// <param name="idLocalDoc">El idLocal de la intervención. </param>
        /// <returns>La intervención obtenida o null si no se pudo obtener.</returns>
        Intervencion ObtenerIntervencion(int idDoc, int idLocalDoc, string conexionBd = "");

        /// <summary>
        /// Obtiene la intervención con el id y idLocal introducidos como parámetros
        /// </summary>
        /// <param name="id">El id de la intervención. </param>
        /// <param name="idLocal">El idLocal de la intervención. </param>
        /// <returns>La intervención obtenida o null si no se pudo obtener.</returns>
        Intervencion ObtenerByIdyIdLocal(int id, int idLocal, string conexionBd = "");

        /// <summary>
        /// Copia la citacion con id introducido como parametro en la tabla de Intervenciones.
        /// en caso de no existir la dirección, la inserta en la tabla de Cliente Direccion
        /// </summary>
        /// <param name="inter">La intervención a grabar. </param>
        /// <param name="idEmpresa">La empresa a la que pertenece la intervencion. </param>
        /// <returns>El id de la intervencion generado.</returns>
        int GrabarIntervencion(Intervencion inter, int idEmpresa ,string conexionBd ="");

        /// <summary>
        /// Obtiene la intervención con el id y idLocal indicados.
        /// </summary>
        /// <param name="idInter">El id de la intervención. </param>
        /// <param name="idLocalInter">El idLocal de la intervención. </param>
        /// <returns>La intervención obtenida o null si no se pudo obtener.</returns>
        Intervencion ObtenerByIdLocal(int idInter, int idLocalInter, string conexionBd = "");

        /// <summary>
        /// Obtiene todas las intervenciones del técnico indicado ordenadas por franjahoraria.
        /// </summary>
        /// <param name="idTecnico">El técnico a obtener.</param>
        /// <param name="fecha">La fecha para obtener las intervenciones.</param>
        /// <returns>La lista de intervenciones del técnico mandado.</returns>
        List<Intervencion> ObtenerIntervenciones(int idTecnico, DateTime fecha);

        /// <summary>
        /// Obtiene todas las intervenciones sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de Intervencion (vacía si no hay ninguno).</returns>
        List<Intervencion> ObtenerTodos();

        /// <summary>
        /// Crea una lista DTO simulada con la información de la intervencion cuyo nombre coincida con la subString que se manda como filtro.
        /// </summary>
        /// <param name="filtro">El filtro.</param>
        /// <returns>La lista DTO de intervenciones</returns>
        List<Intervencion> BusquedaRapida(string filtro);

        /// <summary>
        /// Crea una lista DTO simulada con la información de la intervencion Cita cuyo nombre coincida con la subString que se manda como filtro.
        /// </summary>
        /// <param name="filtro">El filtro.</param>
        /// <returns>La lista DTO de intervenciones</returns>
        List<Intervencion> BusquedaRapidaCitas(string filtro);

    }
}
