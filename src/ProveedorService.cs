/*
 * Looks up supplier records through the unit of work's supplier repository, either all of them or
 * by a filter string whose first character picks the kind of search. Both methods turn the query
 * into a list, and neither writes anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Servicios.DTOs.Proveedor;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Proveedores;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ProveedorService : IProveedorService
    {
        /// <summary>
        /// Set once by the constructor; every query in this class goes through its
        /// ProveedorRepositorio.
        /// </summary>
        private IUnitOfWork _context;
        public ProveedorService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Proveedor> BusquedaRapida(string filtro)
        {
            List<Proveedor> lista = null;
            Specification<Proveedor> especificacion = null;
            // A null or empty filter skips every lookup, and the method returns null rather than
            // an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // After upper-casing, valor is everything past the first character, e.g. ".ab"
                // becomes ".AB" with valor "AB"; a one-character filter gives an empty valor.
                string valor = filtro.Substring(1);
                IQueryable<Proveedor> qyRec = null;
                if (filtro[0] == '%') //trae todos
                {
                    qyRec = _context.ProveedorRepositorio.GetAll("");
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            // A lone "." leaves valor empty, so no specification is built and the
                            // method returns null.
                            if (valor != "")
                                especificacion = new CodigoIgualSpecification(valor);
                            break;
                        // The '*', '?' and ';' prefixes build no specification either, so they
                        // also return null.
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // Any other first character searches by name using the whole
                            // upper-cased filter, first character included, e.g. "acme" is
                            // searched as "ACME".
                            especificacion = new NombreProveedorContieneSpecification(filtro);
                            break;
                    }
                    if (especificacion != null)
                    {
                        qyRec = _context.ProveedorRepositorio.Get(especificacion.SatisfiedBy(), null, "");
                    }
                }
                if (qyRec != null)
                {
                    lista = qyRec.ToList();
                }
            }
            return lista;
            
        }

        public List<Proveedor> ObtenerTodos()
        {
            return _context.ProveedorRepositorio.GetAll("").ToList();
        }
    }
}
