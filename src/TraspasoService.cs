/*
 * Answers quick searches and full listings of Traspaso records through the repository of an
 * injected IUnitOfWork. BusquedaRapida reads the first character of the upper-cased filter as a
 * command: '%' lists everything, '.' matches the code that follows it, and any other leading
 * character searches for names containing the whole filter.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Traspasos;

namespace VeltaVik.GarlaTo.Servicios
{
    public class TraspasoService : ITraspasoService
    {
        private IUnitOfWork _context;

        public TraspasoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Traspaso> BusquedaRapida(string filtro)
        {
            List<Traspaso> lista = null;
            IQueryable<Traspaso> select = null;
            Specification<Traspaso> spec = null;

            // An empty or null filter returns null.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Taken before the switch; for a one-character filter such as "." it is empty, so
                // no specification is built and null is returned.
                string cods = filtro.Substring(1);
                switch (filtro[0])
                {
                    case '%': select = _context.TraspasoRepositorio.GetAll(); break; //Todos los registros
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    // '*', '?' and ';' leave both spec and select null, so these filters also
                    // return null.
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    // The whole filter, first character included, is passed on; for example "abc"
                    // becomes a name-contains search for "ABC".
                    default: spec = new NombreTraspasoContieneSpecification(filtro); break;
                }
                // Only the '.' and default branches set spec; the '%' branch already holds its
                // GetAll query and skips this.
                if (spec != null) select = _context.TraspasoRepositorio.Get(spec.SatisfiedBy());

                if (select != null) lista = select.ToList();
            }

            return lista;
        }

        public List<Traspaso> ObtenerTodos()
        {
            return _context.TraspasoRepositorio.GetAll().ToList();
        }
    }
}
