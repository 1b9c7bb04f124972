/*
 * Quick search and full listing of ArticuloEmbalaje records, backed by the repository of the unit
 * of work given to the constructor. The first character of the upper-cased filter works as a
 * command. "%" lists everything, "." plus text matches by code, "*", "?" and ";" give null, and
 * anything else searches by name. A chosen specification becomes the repository's filter
 * expression.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using Dominio.Especificacion.ArticulosEmbalaje;

    public class ArticuloEmbalajeService : IArticuloEmbalajeService
    {
        private IUnitOfWork _context;

        public ArticuloEmbalajeService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// When no branch chooses a query, the result is null rather than an empty list.
        /// </summary>
        public List<ArticuloEmbalaje> BusquedaRapida(string filtro)
        {
            List<ArticuloEmbalaje> listaResultado = null;

            Specification<ArticuloEmbalaje> especificacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Filter ".caja" becomes ".CAJA", so the code text is "CAJA".
                var textoNormalizado = filtro.Substring(1);
                IQueryable<ArticuloEmbalaje> resultado = null;
                switch (filtro[0])
                {
                    //%
                    case '%':
                        resultado = _context.ArticuloEmbalajeRepositorio.GetAll();
                        break;
                    //.
                    case '.':
                        if (textoNormalizado != "")
                            especificacion = new CodigoIgualSpecification(textoNormalizado);
                        break;
                    // *
                    case '*':
                        break;
                    case '?':
                        break;
                    //;
                    case ';':
                        break;
                    default:
                        // The first character is not stripped here: "caja" is searched as "CAJA".
                        especificacion = new NombreArticuloEmbalajeContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                {
                    resultado = _context.ArticuloEmbalajeRepositorio.Get(especificacion.SatisfiedBy());
                }

                if (resultado != null)
                {
                    // Runs the query and materializes the results.
                    listaResultado = resultado.ToList();
                }
            }


            return listaResultado;
        }

        public List<ArticuloEmbalaje> ObtenerTodos()
        {
            return _context.ArticuloEmbalajeRepositorio.GetAll().ToList();
        }

    }
}
