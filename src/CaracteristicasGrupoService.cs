/*
 * Offers a prefix-driven quick search and a full listing over the unit of work's
 * CaracteristicasGrupo repository. The first character of the upper-cased filter picks the query:
 * % lists all, a dot followed by a code builds a CodigoIgualSpecification, and other text searches
 * by name.
 */
using System.Collections.Generic;
using System.Linq;

using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.CaracteristicasGrupos;
using System.Linq.Expressions;
using System;

namespace VeltaVik.GarlaTo.Servicios
{
    public class CaracteristicasGrupoService : ICaracteristicasGrupoService
    {
        #region Nuevo
        /// <summary>
        /// Unit of work that supplies the repository; it is assigned only in the constructor.
        /// </summary>
        private IUnitOfWork _context;


        public CaracteristicasGrupoService(IUnitOfWork context)
        {
            _context = context;
        }

        #endregion


        public List<CaracteristicasGrupo> BusquedaRapida(string filtro)
        {
            List<CaracteristicasGrupo> items = null;

            // A null or empty filter, a lone '.', or a filter starting with '*', '?' or ';' builds
            // no query, so the method returns null rather than an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                var value = filtro.Substring(1);

                IQueryable<CaracteristicasGrupo> data = null;
                Specification<CaracteristicasGrupo> cond = null;
                // '%' is checked before the switch, and anything after it is ignored.
                if (filtro[0] == '%')
                {
                    data = this._context.CaracteristicasGrupoRepositorio.GetAll();
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            if (value != "") cond = new CodigoIgualSpecification(value);
                            break;
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // The whole upper-cased filter, first character included, is passed to
                            // the name specification.
                            cond = new NombreCaracteristicasGrupoContieneSpecification(filtro);
                            break;
                    }
                    if (cond != null)
                    {
                        data = this._context.CaracteristicasGrupoRepositorio.Get(filter: cond.SatisfiedBy());

                    }
                }

                if (data != null)
                {
                    // ToList runs the query here, so callers receive a materialized list.
                    items = data.ToList();
                }
            }
            return items;
        }

        public List<CaracteristicasGrupo> ObtenerTodos()
        {

            return this._context.CaracteristicasGrupoRepositorio.GetAll().ToList();

        }
    }
}
