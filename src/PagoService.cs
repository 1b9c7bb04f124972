/*
 * Offers a quick search and a full listing over payments (Pago) through a shared unit of work.
 * BusquedaRapida turns the filter either into a query over every payment or into a specification,
 * then projects each match into a PagoBusquedaRapidaDTO row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Pagos;
using VeltaVik.GarlaTo.Servicios.DTOs.Pago;


namespace VeltaVik.GarlaTo.Servicios
{
    public class PagoService : IPagoService
    {

        private IUnitOfWork _context;

        public PagoService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the Id, and any other text is looked for in the name of the employee (Creador).
        /// "*", "?", ";", a lone "." and an empty filter give null.
        /// </summary>
        public List<PagoBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<PagoBusquedaRapidaDTO> pagosEncontrados = null;
            Specification<Dominio.Entidades.Pago> especificacion = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // The rest after the first character; a one-character filter gives "" with no
                // exception, e.g. ".A12" gives "A12".
                string s = filtro.Substring(1);
                IQueryable<Dominio.Entidades.Pago> resultado = null;
                switch (filtro[0])
                {
                    case '%':
                        resultado = _context.PagoRepositorio.GetAll("Creador");
                        break;
                    case '.':
                        // A lone "." leaves no specification, so no query runs and null is
                        // returned.
                        if (s != "")
                            especificacion = new CodigoIgualSpecification(s);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The whole upper-cased filter, first character included, is used, e.g.
                        // "ana" searches "ANA".
                        especificacion = new NombrePagoContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                    resultado = _context.PagoRepositorio.Get(especificacion.SatisfiedBy(), null, "Creador");
                if (resultado != null)
                {
                    // A payment without Creador gets a null Creador in its row instead of failing.
                    pagosEncontrados = resultado.Select(p => new PagoBusquedaRapidaDTO
                    {
                        Fecha = p.FechaVencimiento,
                        Total = p.Importe,
                        Id = p.Id,
                        IdLocal = p.IdLocal,
                        Creador = p.Creador == null ? null : p.Creador.Sh
                    }).ToList();
                }
            }
            // Null means no query ran; a query with no matches gives an empty list instead.
            return pagosEncontrados;
        }

        public List<Dominio.Entidades.Pago> ObtenerTodos()
        {
            return _context.PagoRepositorio.GetAll().ToList();
        }

    }
}
