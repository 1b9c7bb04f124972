/*
 * Searches and lists ArticuloEan records through the repository of the unit of work passed to the
 * constructor. BusquedaRapida dispatches on the first character of the upper-cased filter. It then
 * either loads all rows or builds a specification whose expression filters the repository query,
 * and finally lists the rows.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using Dominio.Especificacion.ArticulosEan;

    public class ArticuloEanService : IArticuloEanService
    {
        private IUnitOfWork _context;

        public ArticuloEanService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns null when the filter is empty or null or its prefix selects nothing, and a
        /// possibly empty list otherwise.
        /// </summary>
        public List<ArticuloEan> BusquedaRapida(string filtro)
        {
            List<ArticuloEan> listaResultado = null;

            Specification<ArticuloEan> especificacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // This is the text past the command character, used only as the code value: ".84A"
                // gives "84A".
                var textoNormalizado = filtro.Substring(1);
                IQueryable<ArticuloEan> resultado = null;
                switch (filtro[0])
                {
                    //%
                    case '%':
                        resultado = _context.ArticuloEanRepositorio.GetAll();
                        break;
                    //.
                    case '.':
                        if (textoNormalizado != "")
                            especificacion = new CodigoIgualSpecification(textoNormalizado);
                        break;
                    // *
                    case '*':
                        // Nothing is assigned here, which leaves the return value null.
                        break;
                    case '?':
                        break;
                    //;
                    case ';':
                        break;
                    default:
                        // Any other first character searches by name using the full upper-cased
                        // filter.
                        especificacion = new NombreArticuloEanContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                {
                    resultado = _context.ArticuloEanRepositorio.Get(especificacion.SatisfiedBy());
                }

                if (resultado != null)
                {
                    listaResultado = resultado.ToList();
                }
            }


            return listaResultado;
        }

        public List<ArticuloEan> ObtenerTodos()
        {
            return _context.ArticuloEanRepositorio.GetAll().ToList();
        }

    }
}
