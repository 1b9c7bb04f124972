/*
 * Reads and writes employee agenda notes (AgendaEmpleado) through a unit of work given to the
 * constructor. Each public method first replaces the database connection string of that unit of
 * work when a non-empty one is passed. The change stays on the context for later calls, including
 * calls that pass nothing. Inserts, updates and deletes go through the repository and are
 * committed at once with Save.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dominio;
    using Dominio.Entidades;

    public class AgendaEmpleadoService : IAgendaEmpleadoService
    {
        private IUnitOfWork _context;

        public AgendaEmpleadoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<AgendaEmpleado> ObtenerPorTecnicoFecha(int idTecnico, DateTime fecha, string conexionBd = "")
        {
            if (conexionBd != string.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // This is the start of the next day. With fecha at 10:30 on some day, the filter keeps
            // agendas starting from that day's midnight up to, but not including, the next
            // midnight.
            DateTime fechaFin = fecha.Date.AddDays(1);

            // se busca el empleado en AgendaEmpleado y se carga la Agenda asociada de tipo=0
            // y con fecha de inicio = fecha
            var resultado = _context.AgendaEmpleadoRepositorio.Get(
                    filter: r=>r.IdEmpleado==idTecnico 
                    && r.Agenda.TipoDocumento==0 
                    && r.Agenda.FechaInicio>=fecha.Date
                    && r.Agenda.FechaInicio<fechaFin.Date,
                includeProperties: "Agenda");

            // includeProperties names Agenda, so the repository loads the related Agenda with each
            // row for callers that read it.
            return resultado.ToList();
        }

        public AgendaEmpleado NuevaNota(AgendaEmpleado agenda, string conexionBd = "")
        {
            if (conexionBd != string.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            _context.AgendaEmpleadoRepositorio.Insert(agenda);
            _context.Save();
            
            // The same instance passed in is returned after Save.
            return agenda;
        }

         public AgendaEmpleado ObtenerNota(int id, int idLocal, string conexionBd = "")
         {
             if (conexionBd != string.Empty)
             {
                 _context.Contexto.Database.Connection.ConnectionString = conexionBd;
             }

             // Notes are looked up by the pair of id and idLocal, not by id alone.
             return _context.AgendaEmpleadoRepositorio.Obtener(id, idLocal);
         }

        public void BorrarNota(int id, int idLocal, string conexionBd = "")
        {
            // ObtenerNota applies the connection switch, so the lookup and the delete run against
            // the same connection.
            var agenda = ObtenerNota(id, idLocal, conexionBd);
            _context.AgendaEmpleadoRepositorio.Delete(agenda);
            _context.Save();
        }

        public void ActualizarNota(AgendaEmpleado agenda, string conexionBd = "")
        {
            if (conexionBd != string.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            _context.AgendaEmpleadoRepositorio.Update(agenda);
            _context.Save();
        }
    }
}
