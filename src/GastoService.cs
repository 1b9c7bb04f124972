/*
 * Answers a quick-search string with a list of expense kinds, or lists them all, through the Gasto
 * repository of the given unit of work. The filter is upper-cased and its first character picks
 * the query.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Gastos;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of kinds of expense, as ActividadService does it.
    /// </summary>
    public class GastoService : IGastoService
    {
        private IUnitOfWork _context;

        public GastoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Gasto> BusquedaRapida(string filtro)
        {
            List<Gasto> lista = null;
            IQueryable<Gasto> select = null;
            Specification<Gasto> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string cods = filtro.Substring(1);
                // '%' lists every row; '.' followed by text makes a code specification from the
                // text after the dot; '*', '?' and ';' make none; otherwise the whole filter,
                // first character included, is the name to look for.
                switch (filtro[0])
                {
                    case '%': select = _context.GastoRepositorio.GetAll(); break;
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreGastoContieneSpecification(filtro); break;
                }
                if (spec != null) select = _context.GastoRepositorio.Get(spec.SatisfiedBy());

                // The result stays null when no query was built (empty or null filter, lone '.',
                // or a '*', '?' or ';' start); a query without matches yields an empty list.
                if (select != null) lista = select.ToList();
            }

            return lista;
        }

        public List<Gasto> ObtenerTodos()
        {
            return _context.GastoRepositorio.GetAll().ToList();
        }
    }
}
