/*
 * Quick search over stock-adjustment lines that returns the entities themselves. It upper-cases
 * the filter and dispatches on its first character: '%' loads every row, '.' matches a code, and
 * other text searches the name. '*', '?', ';', a lone "." and an empty or null filter return null,
 * not an empty list. No related entities are requested. ObtenerTodos loads every line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.LRegularizaciones;

using VeltaVik.GarlaTo.Servicios.DTOs;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LRegularizacionService : ILRegularizacionService
    {
        private IUnitOfWork _context;

        public LRegularizacionService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LRegularizacion> BusquedaLista(string filtro)
        {
            List<LRegularizacion> resultList = null;  //Resultado de la busqueda

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();            //Convertimos la cadena a mayusculas para que realice la busqueda
                // Holds the code for the '.' case. For ".A7" it is "A7", and for "." it is "",
                // which skips the specification.
                string filtroBusqueda = filtro.Substring(1);

                Specification<LRegularizacion> spec = null;
                IQueryable<LRegularizacion> resultQuery = null;
                //Tipos de busqueda
                if (filtro[0] == '%')     //Devolvemos todos los registros
                    resultQuery = _context.LRegularizacionRepositorio.GetAll();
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
                            // Takes the entire upper-cased filter: input "x1" searches for "X1".
                            spec = new NombreLRegularizacionContieneSpecification(filtro);
                            break;
                    }
                    // Only the '.' and default cases set spec. Every other branch leaves
                    // resultQuery null.
                    if (spec != null)
                    {
                        resultQuery = _context.LRegularizacionRepositorio.Get(spec.SatisfiedBy());
                    }
                }

                if (resultQuery != null)
                {
                    // The query is executed at this point by ToList.
                    resultList = resultQuery.ToList();
                }
            }
            return resultList;
        }

        /// <summary>
        /// Returns every adjustment line, unfiltered.
        /// </summary>
        public List<LRegularizacion> ObtenerTodos()
        {
            return _context.LRegularizacionRepositorio.GetAll().ToList();
        }
    }
}
