/*
 * Manages Intervencion records through a shared unit of work. It lists a technician's day, builds,
 * inserts and updates interventions, reads them by several key pairs, and runs quick searches
 * chosen by the filter's first character. Most write and lookup methods take an optional
 * connection string; when it is not empty, it is written onto the context's connection before
 * anything else and stays set for later calls on the same unit of work. Inserting and updating
 * both pass through ComprobarBonoCliente, which changes the client's time bonus in memory, so the
 * single Save at the end writes the intervention and the bonus together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Especificacion.Intervenciones;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Documentos;
using VeltaVik.GarlaTo.Dominio.Tipos;

namespace VeltaVik.GarlaTo.Servicios
{
    public class IntervencionesService:IIntervencionesService
    {
        /// <summary>
        /// Shared by every method, so a connection string set by one call stays on this context for
        /// the calls that follow.
        /// </summary>
        private IUnitOfWork _context;

        public IntervencionesService(IUnitOfWork context)
        {
            _context = context;
        }

        #region CRUD
        public List<Intervencion> ObtenerIntervenciones(int idTecnico, DateTime fecha)
        {
            // Fecha is compared for equality, so the passed value must match the stored one
            // including any time part; the day's interventions come back ordered by HoraSalida,
            // earliest first.
            return _context.IntervencionRepositorio.Get(r => r.IdTecnico == idTecnico && r.Fecha == fecha, q => q.OrderBy(r => r.HoraSalida)).ToList();
        }

        public Intervencion NuevaIntervencion(int idTecnico, int idCliente, int idLocalCliente, int idDireccion, int idLocalDireccion, string horaInicio, int idTipo, string conexionBd = "")
        {
            // The default empty string leaves the current connection in place; any other value
            // replaces it before the intervention is built.
            if (conexionBd != String.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // The hour text is parsed with the current culture, and text that is not a valid date
            // or time throws FormatException before the repository is reached.
            DateTime hora = DateTime.Parse(horaInicio);

            // The repository only builds the entity here; nothing is written until
            // GrabarIntervencion saves it.
            return _context.IntervencionRepositorio.NuevaIntervencion(idTecnico, idCliente, idLocalCliente, idDireccion,
                idLocalDireccion, hora, idTipo);
        }

        public int GrabarIntervencion(Intervencion inter, int idEmpresa, string conexionBd = "")
        {
            if (conexionBd != String.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // The document type is set before the insert, and it is the type that
            // ObtenerIntervencion filters on when it looks the row up later.
            inter.TipoDocumento = (int)TipoDocumentoInt.Intervenciones;

            // Runs before Insert and Save so that any bonus change joins the same save; for a new
            // intervention (Id 0) it also copies the bonus keys onto inter. IntTiempoA must not be
            // null here.
            ComprobarBonoCliente(inter);

            // Each related entity is attached before the intervention is inserted, so the context
            // already tracks them when the new graph is added.
            _context.ClienteRepositorio.Attach(inter.Cliente);
            _context.DireccionRepositorio.Attach(inter.Direccion);
            _context.IntTipoRepositorio.Attach(inter.IntTipo);
            _context.IntModoRepositorio.Attach(inter.IntModo);
            _context.IntProgramacionRepositorio.Attach(inter.IntProgramacion);
            _context.Int_TiempoARepositorio.Attach(inter.IntTiempoA);
            _context.EmpleadoRepositorio.Attach(inter.Tecnico);

            _context.IntervencionRepositorio.Insert(inter);

            // Save returns the number of rows written (the bonus row included); when any was
            // written, the new Id is returned, else 0.
            int respuesta = _context.Save();
            if (respuesta > 0)
                respuesta = inter.Id;

            return respuesta;
        }

        public int ActualizarIntervencion(Intervencion inter, string conexionBd = "")
        {
            if (conexionBd != String.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            if (!string.IsNullOrEmpty(inter.ObservacionesPublicas))
            {
                // Line breaks, bare or not, become the platform newline, so "a\nb" and "a\r\nb" are
                // both stored as "a\r\nb" on Windows.
                inter.ObservacionesPublicas = inter.ObservacionesPublicas.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            }

            // With no Cliente loaded, the bonus check is skipped and the bonus balance is left as
            // it was.
            if (inter.Cliente != null)
                ComprobarBonoCliente(inter);

            // The three Cambiar calls get the entity's own current values before Update; a null
            // HoraLlegada or HoraSalidaCliente is passed as DateTime.MinValue through
            // GetValueOrDefault.
            inter.CambiarHoraLlegada(inter.HoraLlegada.GetValueOrDefault());
            inter.CambiarKm(inter.Km);
            inter.CambiarHoraSalidaCliente(inter.HoraSalidaCliente.GetValueOrDefault());

            // Update only queues the changes; the Save below also writes any bonus row changed by
            // ComprobarBonoCliente.
            _context.IntervencionRepositorio.Update(inter);


            // Returns 1 whenever the save wrote rows (an updated bonus row included), else 0.
            return _context.Save() > 0 ? 1 : 0;
        }

        public Intervencion ObtenerIntervencion(int idDoc, int idLocalDoc, string conexionBd = "")
        {
            if (conexionBd != String.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // The lookup uses the document number pair and is fixed to the intervention document
            // type that GrabarIntervencion sets.
            return _context.IntervencionRepositorio.GetByDocumento(idDoc, idLocalDoc, TipoDocumentoInt.Intervenciones);
        }


        public Intervencion ObtenerByIdyIdLocal(int id, int idLocal, string conexionBd = "")
        {
            if (conexionBd != String.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // Filters on both key parts, orders by Fecha descending, and eager-loads the same
            // seven related entities that GrabarIntervencion attaches; it gives null when no row
            // matches.
            return _context.IntervencionRepositorio.Get(i => i.Id == id && i.IdLocal == idLocal, i => i.OrderByDescending(x => x.Fecha),
                "Cliente,Direccion,IntTipo,IntModo,IntProgramacion,IntTiempoA,Tecnico").FirstOrDefault();
        }

        public Intervencion ObtenerByIdLocal(int idInter, int idLocalInter, string conexionBd = "")
        {
            if (conexionBd != String.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // Unlike ObtenerByIdyIdLocal, no include list is passed, so the repository decides
            // which related entities come loaded.
            return _context.IntervencionRepositorio.GetByIdLocal(idInter, idLocalInter);
        }


        /// <summary>
        /// The first character picks the mode: '%' lists all, '.' matches the code that follows,
        /// '*', '?' and ';' return null, and any other start searches names with the whole
        /// upper-cased text. Empty or null input returns null.
        /// </summary>
        public List<Intervencion> BusquedaRapida(string filtro)
        {
            List<Intervencion> _catalogos = null;
            Specification<Intervencion> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // For a one-character filter this is empty, so '.' on its own sets no
                // specification and the method returns null.
                string valor = filtro.Substring(1);
                IQueryable<Intervencion> lista = null;

                switch (filtro[0])
                {
                    case '%':
                        lista = _context.IntervencionRepositorio.GetAll();
                        break;
                    case '.':
                        if (valor != String.Empty) spec = new CodigoIgualSpecification(valor);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The default case gets the whole upper-cased text, first character
                        // included: 'abc' is searched as 'ABC', not 'BC'.
                        spec = new NombreIntervencionContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.IntervencionRepositorio.Get(spec.SatisfiedBy());
                }
                // lista stays null for '*', '?', ';' and a bare '.', so those inputs return null
                // instead of an empty list.
                if (lista != null)
                {
                    _catalogos = lista.ToList();
                }
            }

            return _catalogos;
        }


        public List<Intervencion> ObtenerTodos()
        {
            return _context.IntervencionRepositorio.GetAll().ToList();
        }


        /// <summary>
        /// Uses the same prefix scheme as BusquedaRapida, but '%' lists the interventions whose
        /// four times are all equal, and any other start searches with the Citas name
        /// specification.
        /// </summary>
        public List<Intervencion> BusquedaRapidaCitas(string filtro)
        {
            List<Intervencion> _catalogos = null;
            Specification<Intervencion> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string valor = filtro.Substring(1);
                IQueryable<Intervencion> lista = null;

                switch (filtro[0])
                {
                    case '%':
                        // This case fills _catalogos directly and leaves lista null, so the block
                        // below does not overwrite it. An intervention is left out if any of its
                        // four times differs, for example a HoraRegreso later than the rest.
                        _catalogos = _context.IntervencionRepositorio.Get(c => c.HoraSalida == c.HoraLlegada
                            && c.HoraLlegada == c.HoraSalidaCliente
                            && c.HoraSalidaCliente == c.HoraRegreso).ToList();
                        break;
                    case '.':
                        if (valor != String.Empty) spec = new CodigoIgualSpecification(valor);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        spec = new VeltaVik.GarlaTo.Dominio.Especificacion.Citas.NombreCitaContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.IntervencionRepositorio.Get(spec.SatisfiedBy());
                }
                if (lista != null)
                {
                    _catalogos = lista.ToList();
                }
            }

            return _catalogos;
        }
        #endregion

        #region Métodos Auxiliares
        //
        // Comprueba si la intervención pertenece a un cliente con Bono de tiempo, y en ese caso le descuenta el tiempo que lleva aplicado sobre el bono.
        //
        private void ComprobarBonoCliente(Intervencion inter)
        {
            // Only an IntTiempoA marked "S" touches a bonus; IntTiempoA is read without a null
            // test, so it must be set.
            if (inter.IntTiempoA.EsBono == "S")
            {
                BonoCliente lBonoCliente;


                // A bonus already linked to the intervention takes priority; otherwise the
                // client's bonus is looked up, which needs inter.Cliente to be set.
                if (inter.IdBonoCliente > 0)
                    lBonoCliente = _context.BonoClienteRepositorio.GetByIdLocal(inter.IdBonoCliente, inter.IdLocalBonoCliente);
                else
                    lBonoCliente = _context.BonoClienteRepositorio.GetByCliente(inter.Cliente.Id, inter.Cliente.IdLocal);

                if (lBonoCliente != null)
                {
                    // An existing intervention adjusts the balance by the difference from the
                    // stored time. With Cantidad 100, a stored TiempoAplicado of 30 and a new one
                    // of 45, Cantidad becomes 100 - 45 + 30 = 85. An unchanged time leaves the
                    // bonus alone.
                    if (inter.Id > 0)
                    {
                        // Reads the saved row to learn the time already charged; its
                        // TiempoAplicado is read without a null check, so the row is expected to
                        // exist.
                        Intervencion interGuardada = _context.IntervencionRepositorio.GetByIdLocal(inter.Id, inter.IdLocal);

                        if (inter.TiempoAplicado != interGuardada.TiempoAplicado)
                        {
                            lBonoCliente.Cantidad = lBonoCliente.Cantidad - inter.TiempoAplicado + interGuardada.TiempoAplicado;

                            _context.BonoClienteRepositorio.Update(lBonoCliente);
                        }
                    }
                    else
                    {
                        // A new intervention is charged its whole time (100 - 30 = 70) and is
                        // linked to the bonus by both key parts, so a later update finds it
                        // through IdBonoCliente.
                        lBonoCliente.Cantidad = lBonoCliente.Cantidad - inter.TiempoAplicado;

                        inter.IdBonoCliente = lBonoCliente.Id;
                        inter.IdLocalBonoCliente = lBonoCliente.IdLocal;

                        _context.BonoClienteRepositorio.Update(lBonoCliente);
                    }
                }
            }
        }
        #endregion
    }
}
