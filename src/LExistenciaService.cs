/*
 * Reads LExistencia records through the unit of work. BusquedaRapida picks a query from the
 * filter's first character (all records, an exact code, or a name search), and ObtenerTodos
 * returns everything; both run the query at once with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Especificacion.LExistencias;
using VeltaVik.GarlaTo.Dominio.Especificacion;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LExistenciaService:ILExistenciaService
    {
        private IUnitOfWork _context;

        public LExistenciaService(IUnitOfWork context)
        {
            _context = context;
        }


        /// <summary>
        /// The first character picks the mode: '%' lists all, '.' matches the code that follows,
        /// '*', '?' and ';' return null, and any other start searches names with the whole
        /// upper-cased text. Empty or null input returns null.
        /// </summary>
        public List<LExistencia> BusquedaRapida(string filtro)
        {
            List<LExistencia> _catalogos = null;
            Specification<LExistencia> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Empty when the filter is a single character, so '.' alone sets no specification.
                string valor = filtro.Substring(1);
                IQueryable<LExistencia> lista = null;

                switch (filtro[0])
                {
                    case '%':
                        lista = _context.LExistenciaRepositorio.GetAll();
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
                        // The whole upper-cased filter is searched, first character included: 'm5'
                        // becomes 'M5'.
                        spec = new NombreLExistenciaContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.LExistenciaRepositorio.Get(spec.SatisfiedBy());
                }
                // For '*', '?', ';' and a bare '.' no query is built, so null is returned instead
                // of an empty list.
                if (lista != null)
                {
                    _catalogos = lista.ToList();
                }
            }

            return _catalogos;
        }


        public List<LExistencia> ObtenerTodos()
        {
            return _context.LExistenciaRepositorio.GetAll().ToList();
        }
    }
}
