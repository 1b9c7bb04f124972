using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Entidades.Enumeraciones;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Servicios.DTOs.Empleado;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Empleados;

namespace VeltaVik.GarlaTo.Servicios
{
    public class EmpleadoService : IEmpleadoService
    {
        private IUnitOfWork _context;

        #region Constructor

        public EmpleadoService(IUnitOfWork context)
        {
            _context = context;
        }

        #endregion

        #region IEmpleadoService Miembros

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="usuario">Usuario</param>
        /// <param name="clave">Clave de acceso</param>
        /// <param name="conexionBd">Conexión a base de datos</param>
        /// <returns>usuario encontrado</returns>
        public Empleado Autenticar(string usuario, string clave, string conexionBd = "")
        {
            // Only this method also treats a null connection string as "keep the current
            // connection". The other methods compare only against the empty string, so a null
            // there is assigned to the connection.
            if (conexionBd != string.Empty && conexionBd != null)
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;

            return _context.EmpleadoRepositorio.Login(usuario, clave);
        }

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="eanTarjeta">EAN de tarjeta</param>
        /// <returns>usuario</returns>
        public Empleado LoginFichaje(string eanTarjeta)
        {
            return _context.EmpleadoRepositorio.LoginFichaje(eanTarjeta);
        }


        /// <summary>
        /// Obtener un usuario
        /// </summary>
        /// <param name="usuario">usuario</param>
        ///  <param name="conexionBd">Conexión a base de datos</param>
        /// <returns>usuario</returns>
        public Empleado ObtenerEmpleado(string usuario, string conexionBd = "")
        {
            // A non-empty value replaces the connection string on the shared context. Every later
            // call through the same unit of work then uses that database.
            if (conexionBd != string.Empty)
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;

            // Matches on Sh, which holds the user name. FirstOrDefault returns null when there is
            // no match and ignores any duplicates.
            return _context.EmpleadoRepositorio.Get(e => e.Sh == usuario).FirstOrDefault();
        }


        /// <summary>
        /// Obtiene todos los empleados activos
        /// </summary>
        /// <returns></returns>
        public List<Empleado> ObtenerTodos(string conexionBd = "")
        {
            if (conexionBd != string.Empty)
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;

            // Active employees are those whose EstaActivo flag is the string "S". Any other value,
            // including null, leaves the employee out.
            return _context.EmpleadoRepositorio.Get(e => e.EstaActivo == "S").ToList();
            
        }


        /// <summary>
        /// Busqueda rápida
        /// </summary>
        /// <param name="filtro">filtro de busqueda</param>
        /// <returns>Lista de empleados</returns>
        public List<EmpleadoBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            // Stays null on every path that builds no query. Callers must check for null rather
            // than for an empty list.
            List<EmpleadoBusquedaRapidaDTO> lista = null;
            Specification<Empleado> especificacion = null;

            // An empty or null filter returns null, not an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Everything after the first character is the search value, and the first
                // character picks the mode. Substring(1) is taken before the mode is known, so in
                // name mode it goes unused and the whole filter is searched.
                string valorFiltro = filtro.Substring(1);

                IQueryable<Empleado> query = null;

                // A leading '%' lists every employee with Local and Grupo loaded, and ignores the
                // rest of the text.
                if (filtro[0] == '%') // Tots
                {
                    query = _context.EmpleadoRepositorio.GetAll("Local, Grupo");
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            // Codigo
                            if (valorFiltro != "")
                                especificacion = new CodigoIgualSpecification(valorFiltro);
                            break;
                        // '*', '?' and ';' build no specification, so these prefixes return null
                        // instead of a list.
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // Nombre
                            especificacion = new NombreEmpleadoContieneSpecification(filtro);
                            break;
                    }

                    if (especificacion != null)
                    {
                        query = _context.EmpleadoRepositorio.Get(especificacion.SatisfiedBy(), null, "Local, Grupo");
                    }
                }

                if (query != null)   // Devolvemos todos los registros.
                {
                    var queryPaises = _context.PaisRepositorio.GetAll();

                    // Left outer join on the country, so employees without a matching country row
                    // still appear, with an empty NombrePais.
                    var collection = from emp in query
                        join ep in queryPaises on emp.IdPais equals ep.Id into subpais
                        from subpais1 in subpais.DefaultIfEmpty()
                        select new EmpleadoBusquedaRapidaDTO
                            {
                                Id = emp.Id,
                                Nombre = emp.Nombre,
                                Sh = emp.Sh ,
                                Local = emp.Local,
                                Grupo = emp.Grupo,
                                Direccion = emp.Direccion,
                                Nif = emp.Nif, 
                                Poblacion = emp.Poblacion, 
                                Provincia = emp.Provincia, 
                                Telefono1 = emp.Telefono1, 
                                Telefono2 = emp.Telefono2, 
                                Cargo = emp.Cargo, 
                                IdLocal = emp.IdLocal,
                                IdPais = emp.IdPais,
                                Cp = emp.CodPostal,
                                NombrePais = (subpais1 == null) ? string.Empty : subpais1.Nombre
                            };

                    lista = collection.ToList();
                }
            }

            return lista;
        }


        /// <summary>
        /// Retorna si el grupo pasado como parametro tiene permisos de modificación de listas de ticket's no valorados
        /// </summary>
        /// <param name="idGrupo">Id del grupo a comprobar</param>
        /// <param name="conexionBd">Conexión a la base de datos</param>
        /// <returns>True si tiene permiso, false último caso</returns>
        public Boolean TienePermisoModificarTicket(int idGrupo, string conexionBd = "")
        {
            Boolean retorno = false;

            if (conexionBd != string.Empty)
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;

            // SingleOrDefault throws when more than one group row has this id, and returns null
            // when none does, which leaves the result false.
            GrupoPermisos gp = _context.GruposPermisosRepositorio.Get(g => g.Id == idGrupo).SingleOrDefault();

            if (gp != null)
                retorno = (gp.Permisos.Substring(584, 1) == "S");

            return retorno;
        }


        /// <summary>
        /// Nos retorna la próxima hora de fichaje que tiene que hacer el usuario.
        /// </summary>
        /// <param name="empleado">empleado a comprobar</param>
        /// <param name="horaEntradaSalida">próxima hora de entrada, en string.</param>
        /// <returns></returns>
        public SfcTipoFichaje GetHoraFichaje(Empleado empleado, out string horaEntradaSalida)
        {
            // horaEntradaSalida is always assigned by the repository call, because it is an out
            // parameter.
            return _context.EmpleadoRepositorio.GetHoraFichaje(empleado, out horaEntradaSalida);
        }


        /// <summary>
        /// Funcionalidad para añadir un nuevo fichaje de empliado
        /// </summary>
        /// <param name="tipo"></param>
        /// <param name="idEmpleado"></param>
        /// <param name="idLocalEmpleado"></param>
        /// <param name="tiempoGracia"></param>
        /// <param name="fecha"></param>
        /// <param name="horaTeorica"></param>
        /// <param name="horaReal"></param>
        /// <param name="fechaAlta"></param>
        /// <param name="fechaModificacion"></param>
        /// <param name="idTipoAusencia"></param>
        /// <param name="idLocalTipoAusencia"></param>
        /// <param name="idLocal"></param>
        /// <param name="idCreador"></param>
        /// <param name="idModificador"></param>
        /// <returns></returns>
        public int Fichar(int idEmpleado, int idLocalEmpleado, int tipo, int tiempoGracia, DateTime fecha, DateTime horaTeorica, DateTime horaReal, DateTime fechaAlta, DateTime fechaModificacion, int idTipoAusencia, int idLocalTipoAusencia, int idLocal, int idCreador, int idModificador)
        {
            // Builds the punch only from the caller's values. Times and ids are stored exactly as
            // given, and no defaults are applied here.
            Fichaje fic = new Fichaje()
                              {
                                  Tipo = tipo,
                                  TiempoGracia = tiempoGracia,
                                  Fecha = fecha,
                                  HoraTeorica = horaTeorica,
                                  HoraReal = horaReal,
                                  FechaAlta = fechaAlta,
                                  FechaModificacion = fechaModificacion,
                                  IdEmpleado = idEmpleado,
                                  IdLocalEmpleado = idLocalEmpleado,
                                  IdTipoAusencia = idTipoAusencia,
                                  IdLocalTipoAusencia = idLocalTipoAusencia,
                                  IdLocal = idLocal,
                                  IdCreador = idCreador,
                                  IdModificador = idModificador
                              };
            _context.FichajeRepositorio.Insert(fic);
            // The punch is inserted and saved in the same call, so any other pending changes on
            // this unit of work are saved with it. The value returned is the punch's id.
            _context.Save();
            return fic.Id;
        }

        #endregion
    }
}
