/*
 * Quick search over reservation lines that returns a small DTO per line, with description,
 * quantity and ids. The filter's first character selects either all rows or a specification. The
 * projection then runs inside the query, without include paths. ObtenerTodos returns the full
 * entities.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.LReservas;
using VeltaVik.GarlaTo.Servicios.DTOs.LReserva;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LReservaService : ILReservaService
    {
        private IUnitOfWork _context;

        public LReservaService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the Id, and any other text is looked for in the description. "*", "?", ";", a
        /// lone "." and an empty filter give null.
        /// </summary>
        public List<LReservaBusquedaRapidaDTO> BusquedaLista(string filtro)
        {
            List<LReservaBusquedaRapidaDTO> lineasEncontradas = null;
            Specification<LReserva> spec = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Code text after the first character. For ".9" it is "9".
                string valor = filtro.Substring(1);
                IQueryable<LReserva> lista = null;
                switch (filtro[0])
                {
                    case '%':
                        lista = _context.LReservaRepositorio.GetAll();
                        break;
                    case '.':
                        if (valor != "") spec = new CodigoIgualSpecification(valor);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The whole upper-cased filter is searched, so "ab" looks for "AB".
                        spec = new NombreLReservaContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    // No include paths are passed. The projection below uses only the line's own
                    // columns.
                    lista = _context.LReservaRepositorio.Get(spec.SatisfiedBy());
                }
                if (lista != null)
                {
                    // Select is applied to the IQueryable itself, so the projection becomes part
                    // of the query. It contains no ?. operators, which an expression tree would
                    // reject.
                    lineasEncontradas = lista.Select(l => new LReservaBusquedaRapidaDTO
                    {
                        Concepto = l.Descripcion,
                        Cant = (double)l.Cantidad,
                        IdReserva = l.IdReserva,
                        IdLineas = l.Id,
                        IdLocalLineas = l.IdLocal
                    }).ToList();
                }
            }
            return lineasEncontradas;
        }

        /// <summary>
        /// Loads every reservation line as entities.
        /// </summary>
        public List<LReserva> ObtenerTodos()
        {
            return _context.LReservaRepositorio.GetAll().ToList();
        }
    }
}
