/*
 * Looks up ArticuloUbicacion records through the repository of an injected IUnitOfWork, returning
 * either all of them or those matched by a quick-search string. The first character of that string
 * picks the kind of search. For a criteria search, the method builds a Specification and passes
 * its SatisfiedBy expression to the repository's Get. The resulting query is then materialized
 * into a list.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    #region Usings
    using System.Collections.Generic;
    using System.Linq;
 
    using VeltaVik.GarlaTo.Dominio;
    using VeltaVik.GarlaTo.Dominio.Entidades;
    using VeltaVik.GarlaTo.Dominio.Especificacion;
    using VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosUbicacion;
    #endregion

    public class ArticuloUbicacionService : IArticuloUbicacionService
    {
        #region Variables
        private IUnitOfWork _context;
        #endregion


        #region Inicializadores
        public ArticuloUbicacionService(IUnitOfWork context)
        {
            _context = context;
        }
        #endregion


        #region IArticuloUbicacionService Members
        /// <summary>
        /// Returns null, not an empty list, when the filter is null or empty, starts with '*', '?'
        /// or ';', or is a lone '.', because no query is built in those cases.
        /// </summary>
        public List<ArticuloUbicacion> BusquedaRapida(string filtro)
        {
            List<ArticuloUbicacion> articulosUbicacion = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                Specification<ArticuloUbicacion> fetcherCriteria = null;
                // Uppercased before dispatch, so 'abc' searches names containing 'ABC' and '.x1'
                // looks up code 'X1'.
                filtro = filtro.ToUpper();
                string strParametro = filtro.Substring(1);

                IQueryable<ArticuloUbicacion> articuloUbicaciones = null;
                switch (filtro[0])
                {
                    case '%':
                        articuloUbicaciones = _context.ArticuloUbicacionRepositorio.GetAll();
                        break;
                    case '.':
                        // A lone '.' leaves strParametro empty, so no criteria is built and the
                        // result stays null.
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
                        // The whole uppercased filter, first character included, is the text
                        // searched for.
                        fetcherCriteria = new NombreArticuloUbicacionContieneSpecification(filtro);
                        break;
                }
                if (fetcherCriteria != null)
                {
                    articuloUbicaciones = 
                        _context.ArticuloUbicacionRepositorio.Get(
                        fetcherCriteria.SatisfiedBy());
                }

                if (articuloUbicaciones != null)
                    articulosUbicacion = articuloUbicaciones.ToList();
            }

            return articulosUbicacion;
        }

        public List<ArticuloUbicacion> ObtenerTodos()
        {
            // Materializes every record without any filter.
            return _context.ArticuloUbicacionRepositorio.GetAll().ToList();
        }
        #endregion
    }
}
