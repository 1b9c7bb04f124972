/*
 * Quick search over transfer lines that returns the entities themselves. It upper-cases the filter
 * and switches on its first character: '%' loads all, '.' matches a code, and other text searches
 * the name. The other symbols, a bare "." and an empty filter return null. No includes are passed.
 * ObtenerTodos loads the whole table.
 */
using System;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using System.Collections.Generic;
using System.Linq;

using VeltaVik.GarlaTo.Dominio.Especificacion.LTraspasos;

using VeltaVik.GarlaTo.Servicios.DTOs;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LTraspasoService : ILTraspasoService
    {
        private IUnitOfWork _context;

        public LTraspasoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LTraspaso> BusquedaLista(string filtro)
        {
            List<LTraspaso> resultList = null;  //Resultado de la busqueda

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();            //Convertimos la cadena a mayusculas para que realice la busqueda
                // Code used by the '.' case. For ".22" it is "22", and for "." it is empty, so no
                // specification is made.
                string filtroBusqueda = filtro.Substring(1);

                Specification<LTraspaso> spec = null;
                IQueryable<LTraspaso> resultQuery = null;
                //Tipos de busqueda
                if (filtro[0] == '%')     //Devolvemos todos los registros
                    resultQuery = _context.LTraspasoRepositorio.GetAll();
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
                            // Receives the whole upper-cased filter: "caja" becomes "CAJA".
                            spec = new NombreLTraspasoContieneSpecification(filtro);
                            break;
                    }
                    // A null spec leaves resultQuery null and the method returns null.
                    if (spec != null)
                    {
                        resultQuery = _context.LTraspasoRepositorio.Get(spec.SatisfiedBy());
                    }
                }

                if (resultQuery != null)
                {
                    // ToList runs the query.
                    resultList = resultQuery.ToList();
                }
            }
            return resultList;
        }

        /// <summary>
        /// Loads every transfer line.
        /// </summary>
        public List<LTraspaso> ObtenerTodos()
        {
            return _context.LTraspasoRepositorio.GetAll().ToList();
        }
    }
}
