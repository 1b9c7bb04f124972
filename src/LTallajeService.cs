/*
 * Looks up size-run lines through the first-character quick search, lists them all, or returns
 * those modified since a given date. Obtener can first point the unit of work at another database
 * by overwriting its connection string. That change stays on the shared connection for later
 * queries through the same unit of work. The search methods return null when no query was chosen,
 * and they request no related entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.LTallajes;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LTallajeService : ILTallajeService
    {
        private IUnitOfWork _context;

        public LTallajeService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LTallaje> BusquedaRapida(string filtro)
        {
            List<LTallaje> resultList = null;  //Resultado de la busqueda

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();            //Convertimos la cadena a mayusculas para que realice la busqueda
                // Suffix after the first character. The '.' case needs it to be non-empty, so "."
                // alone returns null.
                string filtroBusqueda = filtro.Substring(1);

                Specification<LTallaje> spec = null;
                IQueryable<LTallaje> resultQuery = null;
                //Tipos de busqueda
                if (filtro[0] == '%')     //Devolvemos todos los registros
                    resultQuery = _context.LTallajeRepositorio.GetAll();
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            if (filtroBusqueda != "")
                                spec = new CodigoIgualSpecification(filtroBusqueda);
                            break;
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // Uses the full filter with its first character: "m" becomes "M".
                            spec = new NombreLTallajeContieneSpecification(filtro);
                            break;
                    }
                    if (spec != null)
                    {
                        resultQuery = _context.LTallajeRepositorio.Get(spec.SatisfiedBy());
                    }
                }

                // Null for '*', '?', ';' or a bare ".", and the method then returns null.
                if (resultQuery != null)
                {
                    resultList = resultQuery.ToList();
                }
            }
            return resultList;
        }

        


        /// <summary>
        /// Returns every line with no filter.
        /// </summary>
        public List<LTallaje> ObtenerTodos()
        {
            return _context.LTallajeRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// Both parameters are optional. With the defaults, the connection is left as it is, and
        /// the date filter, as traced below, keeps every row whose date is not earlier than
        /// DateTime.MinValue.
        /// </summary>
        public List<LTallaje> Obtener(string fechaModificacion = "", string conexionBd = "")
        {
            List<LTallaje> result = null;

            //Cambimos la base de datos de conexion
            if (!string.IsNullOrEmpty(conexionBd))
            {
                // Overwrites the connection string of the context's connection. All later queries
                // through this unit of work use the new database.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            DateTime fecha;
            fechaModificacion = fechaModificacion?.Replace("-", "/");
            // Dashes become slashes before parsing with the current culture. When parsing fails,
            // as it does for "" or null, fecha stays DateTime.MinValue.
            DateTime.TryParse(fechaModificacion, out fecha);
            // The filter has no null branch for the date, unlike Marcas.Obtener: an unparsable
            // date still filters, against MinValue.
            IQueryable<LTallaje> resultQuery = _context.LTallajeRepositorio.Get(f => f.FechaModificacion >= fecha);

            if (resultQuery != null)
            {
                result = resultQuery.ToList();
            }

            return result;
        }
    }
}
