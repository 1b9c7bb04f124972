/*
 * Quick search and full listing of ArticuloMarca records using the repository of an injected unit
 * of work. The upper-cased filter's first character selects the query. "%" loads all rows, "."
 * with text builds a code specification, and other characters build a name specification. Its
 * expression then filters the repository's Get.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using Dominio.Especificacion.ArticulosMarca;

    public class ArticuloMarcaService : IArticuloMarcaService
    {
        private IUnitOfWork _context;

        public ArticuloMarcaService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Null comes back for a null or empty filter, a lone ".", or the prefixes '*', '?' and
        /// ';'.
        /// </summary>
        public List<ArticuloMarca> BusquedaRapida(string filtro)
        {
            List<ArticuloMarca> listaResultado = null;

            Specification<ArticuloMarca> especificacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // This is the text after the prefix; ".M1" gives "M1".
                var textoNormalizado = filtro.Substring(1);
                IQueryable<ArticuloMarca> resultado = null;
                switch (filtro[0])
                {
                    //%
                    case '%':
                        resultado = _context.ArticuloMarcaRepositorio.GetAll();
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
                        // The name text includes the first character: "acme" becomes "ACME".
                        especificacion = new NombreArticuloMarcaContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                {
                    resultado = _context.ArticuloMarcaRepositorio.Get(especificacion.SatisfiedBy());
                }

                if (resultado != null)
                {
                    // The query runs here, and an empty match gives an empty list, not null.
                    listaResultado = resultado.ToList();
                }
            }


            return listaResultado;
        }

        public List<ArticuloMarca> ObtenerTodos()
        {
            return _context.ArticuloMarcaRepositorio.GetAll().ToList();
        }

    }
}
