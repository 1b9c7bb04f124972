/*
 * Runs quick company searches from a text filter whose first character chooses the kind of search,
 * using the company repository of the injected unit of work. A leading '%' lists all companies,
 * '.' matches the rest as an exact code, and any other unlisted character searches names;
 * ObtenerTodos lists every company.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Empresas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class EmpresaService : IEmpresaService
    {
        // No vamos a cargar desde la interfaz sino que el container del 
        // MVC nos envía la instancia inicializada  
        private IUnitOfWork _context;

        // Constructor de la claase 
        public EmpresaService(IUnitOfWork context)
        {
            _context = context;
        }

        #region IEmpresaService Members
        
        public List<Empresa> BusquedaRapida(string filtro)
        {
            List<Empresa> lstemp = null;
            Specification<Empresa> esp = null;
            
            // Null or empty filter returns null, not an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = 
                    filtro.ToUpper();
                // The code is everything after the first character, so ".AB12" gives "AB12" and a
                // one-character filter gives "".
                string codigo = filtro.Substring(1);
                
                IQueryable<Empresa> iqEmpresa = null;

                if (filtro[0] == '%')
                {
                    iqEmpresa = _context.EmpresaRepositorio.GetAll();
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            // A bare "." builds no specification and so returns null.
                            if (codigo != "")
                                esp = new CodigoIgualSpecification(codigo);
                            break;
                        // The prefixes '*', '?' and ';' leave esp null, so these filters also
                        // return null.
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // The whole uppercased filter is passed, first character included, so
                            // "acme" searches for "ACME".
                            esp = new NombreEmpresaContieneSpecification(filtro);
                            break;
                    }
                    if (esp != null)
                    {
                        iqEmpresa = _context.EmpresaRepositorio.Get(esp.SatisfiedBy());
                    }
                }

                if (iqEmpresa != null)
                {
                    // ToList runs the query here, so the caller gets a list that is already
                    // loaded.
                    lstemp = iqEmpresa.ToList();
                }
            }
            return lstemp;
        }

        public List<Empresa> ObtenerTodos()
        {
            return _context.EmpresaRepositorio.GetAll().ToList();
        }
        #endregion
    }
}
