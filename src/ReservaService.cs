/*
 * Reads reservations through the unit of work's reservation repository. BusquedaRapida is a
 * prefix-driven quick search that projects its matches into lightweight DTOs, and ObtenerTodos
 * returns the full list of entities. The only state is the injected IUnitOfWork, so every query
 * runs against whatever context it carries.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Reservas;
using VeltaVik.GarlaTo.Dominio.Repository;
using VeltaVik.GarlaTo.Servicios.DTOs.Reserva;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ReservaService : IReservaService
    {

        private IUnitOfWork _context;

        public ReservaService(IUnitOfWork context) { _context = context; }

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the Id, and any other text is looked for in the name of the employee (Creador).
        /// "*", "?", ";", a lone "." and an empty filter give null.
        /// </summary>
        public List<ReservaBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<ReservaBusquedaRapidaDTO> reservasEncontradas = null;
            Specification<VeltaVik.GarlaTo.Dominio.Entidades.Reserva> especificacion = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                // Upper-casing happens before the split, so s and the default-branch filter are
                // both upper case. For a one-character filter such as "%", Substring(1) yields an
                // empty string rather than throwing.
                filtro = filtro.ToUpper();
                string s = filtro.Substring(1);
                IQueryable<VeltaVik.GarlaTo.Dominio.Entidades.Reserva> resultado = null;
                switch (filtro[0])
                {
                    case '%':
                        // The text after "%" is ignored, so "%ABC" lists every reservation just
                        // like "%". The include list loads Obra and Creador for the projection
                        // below.
                        resultado = _context.ReservaRepositorio.GetAll("Obra, Creador");
                        break;
                    case '.':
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
                        // The whole upper-cased filter, first character included, goes to the
                        // specification, so "GAR" searches for "GAR", not "AR".
                        especificacion = new NombreReservaContieneSpecification(filtro);
                        break;
                }
                // Only the "." and default branches set a specification, and this query carries
                // the same include list as the "%" branch.
                if (especificacion != null)
                    resultado = _context.ReservaRepositorio.Get(especificacion.SatisfiedBy(), null, "Obra, Creador");
                if (resultado != null)
                {
                    // A missing Obra or Creador yields a null field instead of throwing. ToList
                    // materialises the query here, so a search that matches nothing gives an empty
                    // list, not null.
                    reservasEncontradas = resultado.Select(r => new ReservaBusquedaRapidaDTO
                    {
                        Fecha = r.Fecha,
                        Obra = r.Obra == null ? null : r.Obra.Nombre,
                        Id = r.Id,
                        IdLocal = r.IdLocal,
                        Creador = r.Creador == null ? null : r.Creador.Sh
                    }).ToList();
                }
            }
            return reservasEncontradas;
        }

        public List<VeltaVik.GarlaTo.Dominio.Entidades.Reserva> ObtenerTodos()
        {
            // Unlike the quick search, this passes "" as the include string and returns entities
            // rather than DTOs.
            return _context.ReservaRepositorio.GetAll("").ToList();
        }
    }

}
