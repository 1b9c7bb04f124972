/*
 * Declares the contract for AgendaEmpleado notes: listing them by technician and date, plus
 * creating, reading, updating and deleting single notes.
 */
using System;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IAgendaEmpleadoService
    {
        /// <summary>
        /// Every member takes an optional conexionBd argument, so callers may leave it out.
        /// </summary>
        List<AgendaEmpleado> ObtenerPorTecnicoFecha(int idTecnico, DateTime fecha, string conexionBd = "");

        AgendaEmpleado NuevaNota(AgendaEmpleado agenda, string conexionBd = "");
        /// <summary>
        /// A single note is addressed by the pair id and idLocal, here and in BorrarNota.
        /// </summary>
        AgendaEmpleado ObtenerNota(int id, int idLocal, string conexionBd = "");
        void BorrarNota(int id, int idLocal, string conexionBd = "");
        void ActualizarNota(AgendaEmpleado agenda, string conexionBd = "");
    }
}
