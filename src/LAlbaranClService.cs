/*
 * Reads LAlbaranCl records through the unit of work. BusquedaLista builds a query from the
 * filter's first character, and ObtenerTodos lists every record; both are turned into lists with
 * ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Especificacion.LAlbaranesCl;
using VeltaVik.GarlaTo.Dominio.Especificacion;


namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Servicio LAlbaranCl
    /// </summary>
    public class LAlbaranClService:ILAlbaranClService
    {
        private IUnitOfWork _context;

        public LAlbaranClService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Busqueda de registro por filtro
        /// </summary>
        /// <param name="filtro">cadena completa que se va a buscar</param>
        public List<LAlbaranCl> BusquedaLista(string filtro)
        {
            // Stays null for an empty or null filter and for the prefixes that choose no query.
            List<LAlbaranCl> _catalogos = null;
            Specification<LAlbaranCl> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string valor = filtro.Substring(1);
                IQueryable<LAlbaranCl> lista = null;

                // '%' lists all, '.' matches the code after it, '*', '?' and ';' choose nothing,
                // and any other first character searches by name.
                switch (filtro[0])
                {
                    case '%':
                        lista = _context.LAlbaranClRepositorio.GetAll();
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
                        // The whole upper-cased filter is passed, first character included, so
                        // 'x12' is searched as 'X12'.
                        spec = new NombreLAlbaranClContieneSpecification(filtro);
                        break;
                }
                // A '.' with nothing after it leaves spec null, so the method returns null.
                if (spec != null)
                {
                    lista = _context.LAlbaranClRepositorio.Get(spec.SatisfiedBy());
                }
                if (lista != null)
                {
                    _catalogos = lista.ToList();
                }
            }
            return _catalogos;
        }
        

        /// <summary>
        /// Busqueda de todos los registros
        /// </summary>
        public List<LAlbaranCl> ObtenerTodos()
        {
            return _context.LAlbaranClRepositorio.GetAll().ToList();
        }
    }
}
