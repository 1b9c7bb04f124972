/*
 * Quick search over budget lines that returns the entities themselves. It upper-cases the filter
 * and switches on its first character to load all rows or to build a code or name specification.
 * The result is null whenever no query was chosen. No include paths are passed, so related
 * entities are not requested. ObtenerTodos loads every line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.LPresupuestos;

using VeltaVik.GarlaTo.Servicios.DTOs;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LPresupuestoService : ILPresupuestoService
    {
        private IUnitOfWork _context;

        public LPresupuestoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LPresupuesto> BusquedaLista(string filtro)
        {
            List<LPresupuesto> resultList = null;  //Resultado de la busqueda

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();            //Convertimos la cadena a mayusculas para que realice la busqueda
                // Text after the first character, used only by the '.' case: ".15" gives "15",
                // while "." alone gives "" and no specification.
                string filtroBusqueda = filtro.Substring(1);

                Specification<LPresupuesto> spec = null;
                IQueryable<LPresupuesto> resultQuery = null;
                //Tipos de busqueda
                if (filtro[0] == '%')     //Devolvemos todos los registros
                    resultQuery = _context.LPresupuestoRepositorio.GetAll();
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
                            // Gets the full filter including its first character, so "ab" is
                            // searched as "AB".
                            spec = new NombreLPresupuestoContieneSpecification(filtro);
                            break;
                    }
                    // For '*', '?', ';' and a bare ".", spec is null and the method ends up
                    // returning null.
                    if (spec != null)
                    {
                        resultQuery = _context.LPresupuestoRepositorio.Get(spec.SatisfiedBy());
                    }
                }

                if (resultQuery != null)
                {
                    // The query runs here, when ToList executes it.
                    resultList = resultQuery.ToList();
                }
            }
            return resultList;
        }

        /// <summary>
        /// Loads every budget line with no filter.
        /// </summary>
        public List<LPresupuesto> ObtenerTodos()
        {
            return _context.LPresupuestoRepositorio.GetAll().ToList();
        }





    }
}
