/*
 * Searches Regularizacion records through the unit of work with a filter string whose first
 * character picks the kind of search. Each match is flattened into a
 * RegularizacionBusquedaRapidaDTO carrying CodigoVisualizacion, Motivo, Fecha and the Sh of its
 * Empleado and Local.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VeltaVik.GarlaTo.Servicios.DTOs.Regularizacion;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Regularizaciones;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public class RegularizacionService : IRegularizacionService
    {
        private IUnitOfWork _context;
        
        public RegularizacionService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<RegularizacionBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<RegularizacionBusquedaRapidaDTO> lista = null;
            Specification<Regularizacion> especificacion = null;
            // A null or empty filter skips every lookup, and the method returns null rather than
            // an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // After upper-casing, valor is the text past the first character, e.g. ".r5" gives
                // valor "R5"; a single character gives an empty valor.
                string valor = filtro.Substring(1);
                IQueryable<Regularizacion> qyRec = null;
                if (filtro[0] == '%') //trae todos
                {
                    // The fetch-all path passes the same "Empleado, Local" argument as the
                    // filtered path, so both feed the projection below in the same way.
                    qyRec = _context.RegularizacionRepositorio.GetAll("Empleado, Local");
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            // A lone "." leaves valor empty, so no specification is built and the
                            // result is null.
                            if (valor != "")
                                especificacion = new CodigoIgualSpecification(valor);
                            break;
                        // The '*', '?' and ';' prefixes build no specification, so they also fall
                        // through to a null result.
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // Any other first character matches on name using the whole
                            // upper-cased filter, first character included.
                            especificacion = new NombreRegularizacionContieneSpecification(filtro);
                            break;
                    }
                    if (especificacion != null)
                    {
                        qyRec = _context.RegularizacionRepositorio.Get(especificacion.SatisfiedBy(), null,"Empleado, Local");
                    }
                }
                if (qyRec != null)
                {
                    IQueryable<Local> loc = _context.LocalRepositorio.GetAll("");
                    // The select is applied to the IQueryable before ToList, so the mapping to
                    // DTOs is part of the query that the repository built.
                    lista = (from i in qyRec
                             select new RegularizacionBusquedaRapidaDTO() { CodigoVisualizacion = i.CodigoVisualizacion, Motivo = i.Motivo, Empleado = i.Empleado.Sh, Local = i.Local.Sh, Fecha = i.Fecha }).ToList();

                }
            }
            return lista;

        }

        /// <summary>
        /// Unlike BusquedaRapida, this passes an empty string instead of "Empleado, Local" and
        /// returns the entities themselves rather than DTOs.
        /// </summary>
        public List<Regularizacion> ObtenerTodos()
        {
            return _context.RegularizacionRepositorio.GetAll("").ToList();
        }
    }
}
