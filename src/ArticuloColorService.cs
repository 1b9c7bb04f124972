/*
 * Quick search and full listing of ArticuloColor records through the repository of an injected
 * unit of work. BusquedaRapida upper-cases the filter and uses its first character to pick a full
 * load, a code-equality specification or a name-contains specification. The repository query is
 * then materialized into a list.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using Dominio.Especificacion.ArticulosColor;

    public class ArticuloColorService : IArticuloColorService
    {
        private IUnitOfWork _context;

        public ArticuloColorService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Gives null for a null or empty filter, for a lone ".", and for filters starting with
        /// '*', '?' or ';'.
        /// </summary>
        public List<ArticuloColor> BusquedaRapida(string filtro)
        {
            List<ArticuloColor> listaResultado = null;

            Specification<ArticuloColor> especificacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // The code is everything after the first character: ".R05" gives "R05".
                var textoNormalizado = filtro.Substring(1);
                IQueryable<ArticuloColor> resultado = null;
                switch (filtro[0])
                {
                    //%
                    case '%':
                        resultado = _context.ArticuloColorRepositorio.GetAll();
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
                        // Unknown prefixes search by name with the full filter, leading character
                        // included.
                        especificacion = new NombreArticuloColorContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                {
                    // The specification's expression is handed to the repository's Get.
                    resultado = _context.ArticuloColorRepositorio.Get(especificacion.SatisfiedBy());
                }

                if (resultado != null)
                {
                    listaResultado = resultado.ToList();
                }
            }


            return listaResultado;
        }

        public List<ArticuloColor> ObtenerTodos()
        {
            return _context.ArticuloColorRepositorio.GetAll().ToList();
        }

    }
}
