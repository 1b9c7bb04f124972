/*
 * Runs quick searches and full listings of Actividad records through the repository of a unit of
 * work passed to the constructor. BusquedaRapida reads the first character of the upper-cased
 * filter as a command. Depending on it, the method loads every record, builds a specification that
 * is then given to the repository, or returns null.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using Dominio.Especificacion.Actividades;

    public class ActividadService : IActividadService
    {
        private IUnitOfWork _context;

        public ActividadService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns null, not an empty list, when the filter is null or empty or when no branch
        /// picks a query, so callers must check for null.
        /// </summary>
        public List<Actividad> BusquedaRapida(string filtro)
        {
            List<Actividad> listaResultado = null;

            Specification<Actividad> especificacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // This is the text after the command character. For ".ABC" it is "ABC"; for a
                // one-character filter it is empty, so "." alone builds no specification.
                var textoNormalizado = filtro.Substring(1);
                IQueryable<Actividad> resultado = null;
                switch (filtro[0])
                {
                    //%
                    case '%':
                        resultado = _context.ActividadRepositorio.GetAll();
                        break;
                    //.
                    case '.':
                        if (textoNormalizado != "")
                            especificacion = new CodigoIgualSpecification(textoNormalizado);
                        break;
                    // *
                    case '*':
                        // '*', '?' and ';' leave both the query and the specification null, so the
                        // method returns null.
                        break;
                    case '?':
                        break;
                    //;
                    case ';':
                        break;
                    default:
                        // The whole upper-cased filter is the name text, first character included:
                        // "bomba" is searched as "BOMBA".
                        especificacion = new NombreActividadContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                {
                    resultado = _context.ActividadRepositorio.Get(especificacion.SatisfiedBy());
                }

                if (resultado != null)
                {
                    listaResultado = resultado.ToList();
                }
            }


            return listaResultado;
        }

        public List<Actividad> ObtenerTodos()
        {
            return _context.ActividadRepositorio.GetAll().ToList();
        }

    }
}
