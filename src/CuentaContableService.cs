/*
 * Looks up ledger accounts through the shared unit of work, either all of them or by a
 * quick-search filter whose first character picks the search mode.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.CuentasContable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class CuentaContableService : ICuentaContableService
    {
        private IUnitOfWork _context;

        public CuentaContableService(IUnitOfWork context)
        {
            _context = context;
        }
        public List<CuentaContable> BusquedaRapida(String filtro)
        {
            List<CuentaContable> lista = null;
            Specification<CuentaContable> specification = null;
            // A null or empty filter yields null, not an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                String filtroBusqueda = filtro.Substring(1);
                IQueryable<CuentaContable> query = null;
                switch (filtro[0])
                {
                    // ".123" passes "123" to the code specification. A lone "." leaves the
                    // specification null, so the result is null.
                    case '.':
                        if (filtroBusqueda != "")
                            specification = new CodigoIgualSpecification(filtroBusqueda);
                        break;
                    // '*', '?' and ';' build no query, so the result stays null.
                    case '*':
                        break;
                    case '?':
                        break;
                    // '%' returns every account without a specification.
                    case '%':
                        query = _context.CuentaContableRepositorio.GetAll();
                        break;
                    case ';':
                        break;
                    // Other filters go whole to the name specification, uppercased and with their
                    // first character kept, so "caja" is passed as "CAJA".
                    default:
                        specification = new NombreCuentaContableContieneSpecification(filtro);
                        break;
                }
                if (specification != null)
                {
                    query = _context.CuentaContableRepositorio.Get(specification.SatisfiedBy());
                }
                if (query != null)
                {
                    lista = query.ToList();
                }

            }
            return lista;
        }
        public List<CuentaContable> ObtenerTodos()
        {
            return _context.CuentaContableRepositorio.GetAll().ToList();
        }
    }
}
