using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    using Servicios.DTOs.Agenda;
    using Dominio;
    using Dominio.Tipos;

    /// <summary>
    /// Agenda service built on ServicioBase so it can use Conectar.
    /// </summary>
    public class AgendaService:ServicioBase, IAgendaService
    {
        public AgendaService(IUnitOfWork context)
            :base (context)
        {
            
        }

        /// <summary>
        /// Switches the connection when one is given, then returns the Agenda of the technician's
        /// notes for the day, as AgendaEmpleadoService.ObtenerPorTecnicoFecha selects them.
        /// </summary>
        public List<Agenda> ObtenerPorTecnicoFecha(int idTecnico, DateTime fecha, string conexionBd = "")
        {
            Conectar(conexionBd);

            return new AgendaEmpleadoService(_context).ObtenerPorTecnicoFecha(idTecnico, fecha)
                .Select(ae => ae.Agenda).ToList();
        }

        /// <summary>
        /// The technician's agenda for the day as DTOs, ordered by start time: all of them, those
        /// not finished yet (no end time or one still to come) or those already finished.
        /// </summary>
        public List<AgendaDto> ObtenerEventosAgenda(int idTecnico, DateTime fecha,
            TipoFiltroAgenda tipoFiltro, string conexionBd = "")
        {
            DateTime ahora = DateTime.Now;

            return ObtenerPorTecnicoFecha(idTecnico, fecha, conexionBd)
                .Where(a => tipoFiltro == TipoFiltroAgenda.Todos
                    || (tipoFiltro == TipoFiltroAgenda.Finalizados) == (a.HoraFin != null && a.HoraFin <= ahora))
                .OrderBy(a => a.HoraInicio)
                .Select(a => new AgendaDto
                {
                    Id = a.Id,
                    IdLocal = a.IdLocal,
                    TipoDocumento = a.TipoDocumento,
                    FechaInicio = a.FechaInicio,
                    HoraInicio = a.HoraInicio,
                    HoraFin = a.HoraFin,
                    Descripcion = a.Descripcion
                }).ToList();
        }
    }
}
