/*
 * Looks up currencies through the unit of work's currency repository and returns entities
 * directly. Unlike ClienteService, it does no DTO projection and never switches the connection.
 * BusquedaRapida reads a one-character prefix from the upper-cased filter, and ObtenerTodos lists
 * every currency.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Divisas;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of currencies, as ActividadService does it.
    /// </summary>
    public class DivisaService : IDivisaService
    {
        private IUnitOfWork _context;

        public DivisaService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// '%' lists all, '.' followed by a code matches that code, and any other first character
        /// searches the whole filter as a name fragment. A null or empty filter, a lone '.', '*',
        /// '?' and ';' all return null; e.g. "eur" searches for "EUR".
        /// </summary>
        public List<Divisa> BusquedaRapida(string filtro)
        {
            List<Divisa> lista = null;
            IQueryable<Divisa> select = null;
            Specification<Divisa> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string cods = filtro.Substring(1);
                switch (filtro[0])
                {
                    case '%': select = _context.DivisaRepositorio.GetAll(); break;
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreDivisaContieneSpecification(filtro); break;
                }
                // Only the '.' and default cases set spec, so the '%' query is kept.
                if (spec != null) select = _context.DivisaRepositorio.Get(spec.SatisfiedBy());

                if (select != null) lista = select.ToList();
            }

            return lista;
        }

        public List<Divisa> ObtenerTodos()
        {
            // Calls GetAll with no argument, unlike ClienteService.ObtenerTodos.
            return _context.DivisaRepositorio.GetAll().ToList();
        }
    }
}
