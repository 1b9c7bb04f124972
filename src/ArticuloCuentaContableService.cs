/*
 * Quick search and full listing of ArticuloCuentaContable records via the repository held by an
 * injected unit of work. The first character of the upper-cased filter decides the query. "%"
 * loads everything, "." followed by text matches a code, and any other character searches by name.
 * The resulting query is turned into a list, or null comes back when no query was chosen.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using Dominio.Especificacion.ArticulosCuentaContable;

    public class ArticuloCuentaContableService : IArticuloCuentaContableService
    {
        private IUnitOfWork _context;

        public ArticuloCuentaContableService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// An empty or null filter skips all querying and returns null.
        /// </summary>
        public List<ArticuloCuentaContable> BusquedaRapida(string filtro)
        {
            List<ArticuloCuentaContable> listaResultado = null;

            Specification<ArticuloCuentaContable> especificacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // For ".700" this holds "700". A filter of just "." leaves it empty, and no
                // specification is built.
                var textoNormalizado = filtro.Substring(1);
                IQueryable<ArticuloCuentaContable> resultado = null;
                switch (filtro[0])
                {
                    //%
                    case '%':
                        resultado = _context.ArticuloCuentaContableRepositorio.GetAll();
                        break;
                    //.
                    case '.':
                        if (textoNormalizado != "")
                            especificacion = new CodigoIgualSpecification(textoNormalizado);
                        break;
                    // *
                    case '*':
                        // These three prefixes choose no query, so the result stays null.
                        break;
                    case '?':
                        break;
                    //;
                    case ';':
                        break;
                    default:
                        // The name search receives the entire filter, not the text after the first
                        // character.
                        especificacion = new NombreArticuloCuentaContableContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                {
                    resultado = _context.ArticuloCuentaContableRepositorio.Get(especificacion.SatisfiedBy());
                }

                if (resultado != null)
                {
                    listaResultado = resultado.ToList();
                }
            }


            return listaResultado;
        }

        public List<ArticuloCuentaContable> ObtenerTodos()
        {
            return _context.ArticuloCuentaContableRepositorio.GetAll().ToList();
        }

    }
}
