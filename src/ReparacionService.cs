/*
 * Reads and updates repair records through a shared unit of work. ObtenerReparaciones builds one
 * agenda list for a technician by merging three sources into ReparacionDTO rows: repairs chosen by
 * a filter mode, interventions, and agenda notes, marked by Tipo 0, 1 and 2. It then sorts the
 * merged list by a rule that depends on the filter. The close, update and assign methods find a
 * repair by its Id and IdLocal pair, change it, and call Save. Several methods replace the
 * context's connection string when given a non-empty one, and that change stays on the shared
 * context for later calls.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VeltaVik.GarlaTo.Dominio;
    using VeltaVik.GarlaTo.Servicios.DTOs;
    using VeltaVik.GarlaTo.Dominio.Entidades;
    using VeltaVik.GarlaTo.Servicios.DTOs.Agenda;
    using VeltaVik.GarlaTo.Servicios.DTOs.Reparacion;
    using System.Data.Entity;
    using VeltaVik.GarlaTo.Dominio.Especificacion.Reparaciones;

    public class ReparacionService: IReparacionService
    {
        /// <summary>
        /// Every method uses this one unit of work, so repository reads, updates and Save all go
        /// through the same context and the same connection.
        /// </summary>
        private IUnitOfWork _context;

        public ReparacionService(IUnitOfWork context)
        {
            this._context = context;
        }

        #region IReparacionService Members

        /// <summary>
        /// Filter values 1 to 5 pick the repair query. 1 is open repairs due from the day's start
        /// onward, 2 is open repairs due within that day, 3 is like 1 but moved to the next day, 4
        /// is open repairs due before the day, and 5 is open repairs with technician 0.
        /// </summary>
        public List<ReparacionDTO> ObtenerReparaciones(int idTecnico, DateTime fecha, int filtro, string conexionBd = "")
        {
            // The empty default keeps the connection string already on the context.
            if (conexionBd != string.Empty)
            {
                this._context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            List<ReparacionDTO> res;
            // Comparisons use fecha.Date and fechaFin.Date, so a time of day on fecha is ignored.
            // For example, fecha D at 10:30 gives the window from D 00:00 up to, but not
            // including, D+1 00:00.
            DateTime fechaFin = fecha.AddDays(1);

            var r = (IQueryable<Reparacion>)null;
            if (filtro == 1)
            {
                r = _context.ReparacionRepositorio.Get(e => e.IdTecnico == idTecnico && e.FechaEntrega >= fecha.Date && e.Cerrado == "N", includeProperties: "Cliente, DireccionEnvio");
            }

            if (filtro == 2)
            {
                r = _context.ReparacionRepositorio.Get(e => e.IdTecnico == idTecnico && e.FechaEntrega >= fecha.Date && e.FechaEntrega < fechaFin.Date && e.Cerrado == "N", includeProperties: "Cliente, DireccionEnvio");
            }

            if (filtro == 3)
            {
                // Reassigning fecha and fechaFin also shifts the intervention and note windows
                // below. A date D moves every window to D+1 through D+2.
                fecha = fecha.Date.AddDays(1);
                fechaFin = fecha.AddDays(1);
                r = _context.ReparacionRepositorio.Get(e => e.IdTecnico == idTecnico && e.FechaEntrega >= fecha.Date && e.Cerrado == "N", includeProperties: "Cliente, DireccionEnvio");
            }

            if (filtro == 4)
            {
                r = _context.ReparacionRepositorio.Get(e => e.IdTecnico == idTecnico && e.Cerrado == "N" && e.FechaEntrega < fecha.Date, includeProperties: "Cliente, DireccionEnvio");
            }

            if (filtro == 5)
            {
                // Only the repair query ignores idTecnico and the dates here. Interventions and
                // notes below still use the technician and the day window.
                r = _context.ReparacionRepositorio.Get(e => e.IdTecnico == 0 && e.Cerrado == "N", includeProperties: "Cliente, DireccionEnvio");
            }

            // This is an inner join, so a repair whose IdLocalOrigen matches no local is dropped.
            // IdEmpresa comes from the matched local.
            var reparacionesDto = from rep in r
                       join l in _context.LocalRepositorio.GetAll() on rep.IdLocalOrigen equals l.Id
                       select new ReparacionDTO
                       {
                           Id = rep.Id,
                           Tipo = 0,
                           Fecha = rep.Fecha,
                           FechaEntrega = rep.FechaEntrega,
                           Cerrado = rep.Cerrado,
                           IdCliente = rep.Cliente.Id,
                           IdLocalCliente = rep.Cliente.IdLocal,
                           NombreCliente = rep.Cliente.NombreComercial,
                           IdDireccion = rep.IdDireccionEnvio,
                           IdLocalDireccion = rep.Cliente.IdLocal,
                           DirCliente = rep.DireccionEnvio.Dir,
                           Telefono = rep.DireccionEnvio.Telefono1,
                           Email = rep.Cliente.Email,
                           Observaciones = rep.Observaciones,
                           IdDocumento = rep.Id,
                           IdLocalDocumento = rep.IdLocal,
                           IdEmpresa = l.IdEmpresa,
                           IdTecnico = rep.IdTecnico,
                           IdLocal = rep.IdLocal, IdModo = rep.IdModo, IdTipo = rep.IdTipo, FechaAlta = (DateTime?)rep.FechaAlta
                       };
            res = reparacionesDto.ToList();

            // An intervention is taken only when its departure, arrival, client-departure and
            // return times are all equal, and it belongs to this technician on a date inside the
            // window.
            var cit = _context.IntervencionRepositorio.Get(c =>
                c.IdTecnico == idTecnico && c.Fecha >= fecha.Date && c.Fecha < fechaFin.Date
                && c.HoraSalida == c.HoraLlegada && c.HoraSalida == c.HoraSalidaCliente
                && c.HoraSalida == c.HoraLlegada && c.HoraSalida == c.HoraRegreso, includeProperties: "Cliente, Direccion");

            // Both Fecha and FechaEntrega come from HoraSalida, and IdEmpresa is fixed at 1.
            // IdTecnico is not assigned for these rows.
            var citasDto = from cita in cit
                       select new ReparacionDTO
                       {
                           Id = cita.Id,
                           Tipo = 1,
                           Fecha = (DateTime?)cita.HoraSalida.Value,
                           FechaEntrega = (DateTime)cita.HoraSalida.Value,
                           Cerrado = "N",
                           IdCliente = cita.Cliente.Id,
                           IdLocalCliente = cita.Cliente.IdLocal,
                           NombreCliente = cita.Cliente.NombreComercial,
                           IdDireccion = cita.Direccion.Id,
                           IdLocalDireccion = cita.Direccion.IdLocal,
                           DirCliente = cita.Direccion.Dir,
                           Telefono = cita.Direccion.Telefono1,
                           Email = cita.Cliente.Email,
                           Observaciones = cita.ObservacionesPublicas,
                           IdDocumento = cita.Id,
                           IdLocalDocumento = cita.IdLocal,
                           IdEmpresa = 1,
                           IdLocal = cita.IdLocal, IdModo = cita.IdModo, IdTipo = cita.IdTipo, FechaAlta = (DateTime?)cita.FechaAlta
                       };
            res.AddRange(citasDto.ToList());

            // Notes are agenda entries assigned to this employee, with Agenda.TipoDocumento 0 and
            // a start date inside the window.
            var not = _context.AgendaEmpleadoRepositorio.Get(n => n.IdEmpleado == idTecnico && n.Agenda.TipoDocumento == 0 && n.Agenda.FechaInicio >= fecha.Date && n.Agenda.FechaInicio < fechaFin.Date, includeProperties: "Agenda");

            // Notes have no client or document, so those fields are set to 0 or empty strings. The
            // time span comes from HoraInicio and HoraFin, and Id is the agenda-employee row's Id.
            var notasDto = from c in not
                       select new ReparacionDTO
                       {
                           Id = c.Id,
                           Tipo = 2,
                           Fecha = (DateTime?)c.Agenda.HoraInicio,
                           FechaEntrega = (DateTime)c.Agenda.HoraFin,
                           Cerrado = "N",
                           IdCliente = 0,
                           IdLocalCliente = 0,
                           NombreCliente = "",
                           IdDireccion = 0,
                           IdLocalDireccion = 0,
                           DirCliente = "",
                           Telefono = "",
                           Email = "",
                           Observaciones = c.Agenda.Descripcion,
                           IdDocumento = 0,
                           IdLocalDocumento = 0,
                           IdEmpresa = 1,
                           IdLocal = c.Agenda.IdLocal, IdModo = 0, IdTipo = 0, FechaAlta = (DateTime?)c.FechaAlta
                       };
            res.AddRange(notasDto.ToList());

            // Sorting runs in memory over all three kinds of row. With the default comparer, rows
            // with a null Fecha sort last under filter 5. Filter 4 puts the latest due dates
            // first, and every other filter sorts by due date ascending.
            if (filtro == 5)
            {
                res = res.OrderByDescending(l => l.Fecha).ToList();
            }
            else if (filtro == 4)
            {
                res = res.OrderByDescending(l => l.FechaEntrega).ToList();
            }
            else
            {
                res = res.OrderBy(l => l.FechaEntrega).ToList();
            }

            return res;
        }

        /// <summary>
        /// Looks the repair up by IdDocumento and IdLocalDocumento, not Id. It always overwrites
        /// FechaEntrega and IdTecnico. It returns Save's result, or 0 when no repair matches.
        /// </summary>
        public int ActualizarReparacion(ReparacionDTO rep, string conexionBd = "")
        {
            if (conexionBd != string.Empty)
            {
                this._context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            var rep1 = _context.ReparacionRepositorio.Get(r => r.Id == rep.IdDocumento && r.IdLocal == rep.IdLocalDocumento).FirstOrDefault();

            if (rep1 != null)
            {
                rep1.FechaEntrega = rep.FechaEntrega;
                if (rep.Observaciones != null)
                {
                    // Line breaks in the incoming text, bare or not, become the platform newline. A
                    // null Observaciones keeps the stored text.
                    rep1.Observaciones = rep.Observaciones.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                }

                rep1.IdTecnico = rep.IdTecnico;
                _context.ReparacionRepositorio.Update(rep1);

                return this._context.Save();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Setting Cerrado to "S" removes the repair from every ObtenerReparaciones query, since
        /// each one requires "N". It returns Save's result, or 0 when nothing matches.
        /// </summary>
        public int CerrarReparacion(int id, int idLocal, string conexionBd)
        {
            if (conexionBd != string.Empty)
            {
                this._context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            var rep1 = this._context.ReparacionRepositorio.Get(r => r.Id == id && r.IdLocal == idLocal).FirstOrDefault();

            if (rep1 != null)
            {
                rep1.Cerrado = "S";
                _context.ReparacionRepositorio.Update(rep1);

                return this._context.Save();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Takes no connection string, so it runs on whatever connection the context holds, which
        /// may be one set by an earlier call. A technician of 0 makes the repair appear under
        /// filter 5.
        /// </summary>
        public bool AsignarReparacionTecnico(int idReparacion, int idLocal, int idTecnico)
        {
            var rep = _context.ReparacionRepositorio.Get(r => r.Id == idReparacion && r.IdLocal == idLocal).FirstOrDefault();
            if (rep != null)
            {
                rep.IdTecnico = idTecnico;
                _context.ReparacionRepositorio.Update(rep);
                _context.Save();
                // Returns true once Save is called, whatever count Save returns.
                return true;
            }
            else
            {
                return false;
            }
        }

        public List<Reparacion> ObtenerTodos()
        {
            // Loads every repair without related entities, so navigation properties are not
            // included here.
            return _context.ReparacionRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// The first character picks the mode: '%' lists all, '.' matches the code that follows,
        /// '*', '?' and ';' return null, and any other start searches the notes with the whole
        /// upper-cased text. Empty input returns null.
        /// </summary>
        public List<ReparacionBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<ReparacionBusquedaRapidaDTO> _catalogos = null;
            Specification<Reparacion> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                // Upper-casing comes before Substring, so valor is upper-case too. For example,
                // ".ab12" gives valor "AB12".
                filtro = filtro.ToUpper();
                string valor = filtro.Substring(1);
                IQueryable<Reparacion> lista = null;
                string incluir = "Cliente, DireccionEnvio, Vendedor, Tecnico, Obra";

                switch (filtro[0])
                {
                    case '%':
                        // Lists everything whatever text follows the '%'.
                        lista = _context.ReparacionRepositorio.GetAll(incluir);
                        break;
                    case '.':
                        // A bare "." leaves spec null, so no query runs and the method returns
                        // null.
                        if (valor != String.Empty) spec = new CodigoIgualSpecification(valor);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The whole text is passed, including its first character.
                        spec = new NombreReparacionContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.ReparacionRepositorio.Get(spec.SatisfiedBy(), null, incluir);
                }
                if (lista != null)
                {
                    // AsEnumerable moves the mapping into memory, so the null-conditional
                    // operators apply there. A missing vendor, technician, client, address or
                    // project becomes an empty string.
                    _catalogos = lista.AsEnumerable().Select(r => new ReparacionBusquedaRapidaDTO
                    {
                        Fecha = r.Fecha,
                        FechaEntrega = r.FechaEntrega,
                        Vendedor = r.Vendedor?.Sh ?? "",
                        Tecnico = r.Tecnico?.Sh ?? "",
                        Cliente = r.Cliente?.NombreComercial ?? "",
                        Direccion = r.DireccionEnvio?.Dir ?? "",
                        Obra = r.Obra?.Nombre ?? "",
                        Cerrado = r.Cerrado,
                        Observaciones = r.Observaciones,
                        Id = r.Id,
                        IdLocal = r.IdLocal
                    }).ToList();
                }
            }

            // This is null when no query ran, and an empty list when a query matched nothing.
            return _catalogos;
        }

        #endregion
    }
}
