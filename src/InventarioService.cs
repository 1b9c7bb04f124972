/*
 * Answers a quick-search string with a list of stock counts, or lists them all, through the
 * Inventario repository of the unit of work passed in. The first character of the upper-cased
 * filter decides which query runs, and ToList runs it.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Inventarios;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of stock counts, as ActividadService does it.
    /// </summary>
    public class InventarioService : IInventarioService
    {
        private IUnitOfWork _context;

        public InventarioService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Inventario> BusquedaRapida(string filtro)
        {
            List<Inventario> lista = null;
            IQueryable<Inventario> select = null;
            Specification<Inventario> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string cods = filtro.Substring(1);
                // '%' selects every stock count; '.' plus text selects by code with the text after
                // the dot; '*', '?' and ';' select nothing; any other filter is searched as a
                // name, whole and upper-cased, so "ab" looks for "AB".
                switch (filtro[0])
                {
                    case '%': select = _context.InventarioRepositorio.GetAll(); break;
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreInventarioContieneSpecification(filtro); break;
                }
                if (spec != null) select = _context.InventarioRepositorio.Get(spec.SatisfiedBy());

                // Null comes back when no query exists: empty or null filter, lone '.', or a '*',
                // '?' or ';' start; a query matching nothing gives an empty list.
                if (select != null) lista = select.ToList();
            }

            return lista;
        }

        public List<Inventario> ObtenerTodos()
        {
            return _context.InventarioRepositorio.GetAll().ToList();
        }
    }
}
