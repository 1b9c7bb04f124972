/*
 * Looks up ArticuloUnidad records through the repository of an injected IUnitOfWork, returning
 * either all of them or those matched by a quick-search string. The first character of the search
 * string selects the search mode. Criteria are expressed as a Specification whose SatisfiedBy
 * expression is handed to the repository's Get. The resulting query is turned into a list.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    #region Usings
    using System.Collections.Generic;
    using System.Linq;
 
    using VeltaVik.GarlaTo.Dominio;
    using VeltaVik.GarlaTo.Dominio.Entidades;
    using VeltaVik.GarlaTo.Dominio.Especificacion;
    using VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosUnidad;
    #endregion

    public class ArticuloUnidadService : IArticuloUnidadService
    {
        #region Variables
        private IUnitOfWork _context;
        #endregion


        #region Inicializadores
        public ArticuloUnidadService(IUnitOfWork context)
        {
            _context = context;
        }
        #endregion


        #region IArticuloUnidadService Members
        /// <summary>
        /// Yields null when the filter is null or empty, starts with '*', '?' or ';', or is just
        /// '.', since none of these builds a query.
        /// </summary>
        public List<ArticuloUnidad> BusquedaRapida(string filtro)
        {
            List<ArticuloUnidad> articulosUnidad = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                Specification<ArticuloUnidad> fetcherCriteria = null;
                filtro = filtro.ToUpper();
                // For a one-character filter this is an empty string, so Substring(1) does not
                // throw.
                string strParametro = filtro.Substring(1);

                IQueryable<ArticuloUnidad> articuloUnidades = null;
                switch (filtro[0])
                {
                    case '%':
                        articuloUnidades = _context.ArticuloUnidadRepositorio.GetAll();
                        break;
                    case '.':
                        // For example, '.kg' becomes code 'KG'. A bare '.' builds no criteria and
                        // returns null.
                        if (strParametro != "")
                            fetcherCriteria = new CodigoIgualSpecification(strParametro);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // Searches names for the full uppercased filter, so 'caja' matches names
                        // containing 'CAJA'.
                        fetcherCriteria = new NombreArticuloUnidadContieneSpecification(filtro);
                        break;
                }
                if (fetcherCriteria != null)
                {
                    articuloUnidades =
                        _context.ArticuloUnidadRepositorio.Get(
                        fetcherCriteria.SatisfiedBy());
                }

                if (articuloUnidades != null)
                    articulosUnidad = articuloUnidades.ToList();
            }

            return articulosUnidad;
        }

        public List<ArticuloUnidad> ObtenerTodos()
        {
            // Loads all units with no filtering.
            return _context.ArticuloUnidadRepositorio.GetAll().ToList();
        }
        #endregion
    }
}
