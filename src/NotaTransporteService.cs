/*
 * Quick search over transport notes that returns the entities themselves. The filter is
 * upper-cased, and its first character chooses all rows, a code match, or a name search over the
 * whole text. The remaining symbols, a lone "." and empty input return null. No related entities
 * are requested. ObtenerTodos returns every note.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;

using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.NotasTransporte;

using VeltaVik.GarlaTo.Servicios.DTOs;

namespace VeltaVik.GarlaTo.Servicios
{
    public class NotaTransporteService : INotaTransporteService
    {
        private IUnitOfWork _context;

        public NotaTransporteService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<NotaTransporte> BusquedaRapida(string filtro)
        {
            List<NotaTransporte> resultList = null;  //Resultado de la busqueda

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();            //Convertimos la cadena a mayusculas para que realice la busqueda
                // Text after the first character, read only by the '.' case. For ".5" it is "5",
                // and for "." it is "", which creates no specification.
                string filtroBusqueda = filtro.Substring(1);

                Specification<NotaTransporte> spec = null;
                IQueryable<NotaTransporte> resultQuery = null;
                //Tipos de busqueda
                if (filtro[0] == '%')     //Devolvemos todos los registros
                    resultQuery = _context.NotaTransporteRepositorio.GetAll();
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
                            // The full upper-cased filter is used, so "ruta" is searched as
                            // "RUTA".
                            spec = new NombreNotaTransporteContieneSpecification(filtro);
                            break;
                    }
                    // Only the '.' and default cases set spec. Otherwise resultQuery remains null
                    // and null is returned.
                    if (spec != null)
                    {
                        resultQuery = _context.NotaTransporteRepositorio.Get(spec.SatisfiedBy());
                    }
                }

                if (resultQuery != null)
                {
                    resultList = resultQuery.ToList();
                }
            }
            return resultList;
        }

        /// <summary>
        /// Loads every transport note with no filter.
        /// </summary>
        public List<NotaTransporte> ObtenerTodos()
        {
            return _context.NotaTransporteRepositorio.GetAll().ToList();
        }
    }
}
