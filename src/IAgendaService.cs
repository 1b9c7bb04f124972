/*
 * Declares agenda queries for one technician on a given date, returning either Agenda entities or
 * AgendaDto events.
 */
using System;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Tipos;
using VeltaVik.GarlaTo.Servicios.DTOs.Agenda;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IAgendaService
    {
        List<Agenda> ObtenerPorTecnicoFecha(int idTecnico, DateTime fecha, string conexionBd = "");
        /// <summary>
        /// Unlike ObtenerPorTecnicoFecha, this returns DTOs and also takes a TipoFiltroAgenda to
        /// narrow the events.
        /// </summary>
        List<AgendaDto> ObtenerEventosAgenda(int idTecnico, DateTime fecha, TipoFiltroAgenda tipoFiltro, string conexionBd = "");
    }
}
