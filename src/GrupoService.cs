/*
 * Answers a quick-search string with a list of customer groups, or lists them all, through the
 * Grupo repository of the given unit of work. The first character of the upper-cased filter
 * chooses the query.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Grupos;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of customer groups, as ActividadService does it.
    /// </summary>
    public class GrupoService : IGrupoService
    {
        private IUnitOfWork _context;

        public GrupoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Grupo> BusquedaRapida(string filtro)
        {
            List<Grupo> lista = null;
            IQueryable<Grupo> select = null;
            Specification<Grupo> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string cods = filtro.Substring(1);
                // For "%" every group comes back; for ".7" the code specification gets "7"; for
                // "*x", "?x" or ";x" no query is made; for "abc" names are searched with "ABC",
                // the first letter kept.
                switch (filtro[0])
                {
                    case '%': select = _context.GrupoRepositorio.GetAll(); break;
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreGrupoContieneSpecification(filtro); break;
                }
                if (spec != null) select = _context.GrupoRepositorio.Get(spec.SatisfiedBy());

                // So null comes back for an empty or null filter, a bare '.' and the three unused
                // prefixes, while a query with no match gives an empty list.
                if (select != null) lista = select.ToList();
            }

            return lista;
        }

        public List<Grupo> ObtenerTodos()
        {
            return _context.GrupoRepositorio.GetAll().ToList();
        }
    }
}
