/*
 * Reads Local records through the unit of work. BusquedaRapida chooses a query from the filter's
 * first character, either all records, a code match or a name search, and ObtenerTodos lists them
 * all; each one runs the query immediately with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Especificacion.Locales;
using VeltaVik.GarlaTo.Dominio.Especificacion;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LocalService:ILocalService
    {
        private IUnitOfWork _context;

        public LocalService(IUnitOfWork context)
        {
            _context = context;
        }


        /// <summary>
        /// The first character picks the mode: '%' lists all, '.' matches the code that follows,
        /// '*', '?' and ';' return null, and any other start searches names with the whole
        /// upper-cased text. Empty or null input returns null.
        /// </summary>
        public List<Local> BusquedaRapida(string filtro)
        {
            List<Local> _catalogos = null;
            Specification<Local> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // A single-character filter makes this empty, and '.' alone then returns null.
                string valor = filtro.Substring(1);
                IQueryable<Local> lista = null;

                switch (filtro[0])
                {
                    case '%':
                        lista = _context.LocalRepositorio.GetAll();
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
                        // The name search receives the whole upper-cased filter, so 'ce' is
                        // searched as 'CE', not 'E'.
                        spec = new NombreLocalContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.LocalRepositorio.Get(spec.SatisfiedBy());
                }
                // No query is built for '*', '?', ';' or a bare '.', so those inputs return null.
                if (lista != null)
                {
                    _catalogos = lista.ToList();
                }
            }

            return _catalogos;
        }


        public List<Local> ObtenerTodos()
        {
            return _context.LocalRepositorio.GetAll().ToList();
        }
    }
}
