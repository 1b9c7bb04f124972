using System;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Empleado;
using VeltaVik.GarlaTo.Dominio.Entidades.Enumeraciones;
namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Employee login, clock-in and permissions.
    /// </summary>
    public interface IEmpleadoService
    {
        /// <summary>
        /// Autentica un empleado por usuario y clave.
        /// </summary>
        /// <param name="usuario">El usuario.</param>
        /// <param name="clave">La clave.</param>
        /// <returns>El empleado encontrado, o null si no se encuentra.</returns>
        Empleado Autenticar(string usuario, string clave, string conexionBd = "");

        /// <summary>
        /// Looks up by user name only, with no password.
        /// </summary>
        Empleado ObtenerEmpleado(string usuario, string conexionBd = "");

        /// <summary>
        /// Crea una vista con la información del login y la devuelve en un empleado
        /// </summary>
        /// <param name="eanTarjeta">EanTarjeta del empleado</param>
        /// <returns>El empleado. null no existe EanTarjeta</returns>
        Empleado LoginFichaje(string eanTarjeta);

        /// <summary>
        /// Obtiene todos los empleados sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de empleados (vacía si no hay ninguno).</returns>
        List<Empleado> ObtenerTodos(string conexionBd = "");

        /// <summary>
        /// Consulta la próxima hora de fichaje del empleado
        /// </summary>
        /// <param name="empleado">El empleado</param>
        /// <param name="horaEntradaSalida">Datetime con la hora en la string.</param>
        /// <returns>Retorna un enumerado con la operativa segun la última operación (TODAS). Devuelve también un string horaEntradaSaliuda con la hora siguiente a fichar</returns>
        SfcTipoFichaje GetHoraFichaje(Empleado empleado, out string horaEntradaSalida);

        /// <summary>
        /// Realiza el fichaje del empleado
        /// </summary>
        /// <param name="idEmpleado">empleado</param>
        /// <param name="idLocalEmpleado">local del empleado</param>
        /// <param name="tipo">Tipo de fichaje</param>
        /// <param name="tiempoGracia">Tiempo de gracia</param>
        /// <param name="horaTeorica">Hora de fcihaje en formato hh:mm</param>
        /// <param name="horaReal">Hora real de fcihaje en formato hh:mm</param>
        /// <param name="fecha">Año, mes y día del sistema</param>
        /// <param name="fechaAlta">Fecha de Alta del sistema</param>
        /// <param name="fechaModificacion">Fecha de modificación del sistema</param>
        /// <returns>
        /// Devuelve la id del fichaje
        /// </returns>
        int Fichar(int idEmpleado, int idLocalEmpleado, int tipo, int tiempoGracia, DateTime fecha, DateTime horaTeorica, DateTime horaReal, DateTime fechaAlta, DateTime fechaModificacion, int idTipoAusencia, int idLocalTipoAusencia, int idLocal, int idCreador, int idModificador);

        /// <summary>
        /// Crea una lista DTO simulada con la información del empleado cuyo nombre coincida con la subString que se manda como filtro.
        /// </summary>
        /// <param name="filtro">El filtro.</param>
        /// <returns>La lista DTO de Empleados</returns>
        List<EmpleadoBusquedaRapidaDTO> BusquedaRapida(string filtro);

        /// <summary>
        /// Permission is checked by group id, not by employee.
        /// </summary>
        bool TienePermisoModificarTicket(int idGrupo, string conexionBd = "");
    }
}
