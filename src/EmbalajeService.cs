using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Embalajes;

namespace VeltaVik.GarlaTo.Servicios
{
    public class EmbalajeService : IEmbalajeService
    {
        /// <summary>
        /// Contexto de persitencia: variable de instancia de tipo IUnitOfWork
        /// </summary>
        private IUnitOfWork _context;

        /// <summary>
        /// Constructor que tiene como parámetro la variable _context de tipo IUnitOfWork
        /// </summary>
        /// <param name="context"></param>
        public EmbalajeService(IUnitOfWork context)
        {
            this._context = context;
        }

        /// <summary>
        /// Sobrecarga del servicio BusquedaRapida
        /// </summary>
        /// <param name="filtro">String con filtro a aplicar</param>
        /// <returns>Lista con objetos de tipo Embalaje</returns>
        public List<Embalaje> BusquedaRapida(string filtro)
        {
            List<Embalaje> retorno = null;
            Specification<Embalaje> repositorySpecification = null;

            // Empty or null text returns null, not an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                // Uppercasing before the switch means the code and name specifications receive
                // uppercase text.
                filtro = filtro.ToUpper();
                string filtrito = filtro.Substring(1);
                IQueryable<Embalaje> resultado = null;

                // Seleccionar busqueda acorde a lo filtrado

                switch (filtro[0])
                {
                    case '%':
                        resultado = _context.EmbalajeRepositorio.GetAll();
                        break;
                    case '.':
                        // A lone "." has no code to match, so it returns null instead of an
                        // unfiltered list.
                        if (filtrito != "")
                            repositorySpecification = new CodigoIgualSpecification(filtrito);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The whole uppercased text, first character included, is the search term,
                        // since no prefix was used.
                        repositorySpecification = new NombreEmbalajeContieneSpecification(filtro);
                        break;
                }

                if (repositorySpecification != null)
                {
                    resultado = _context.EmbalajeRepositorio.Get(repositorySpecification.SatisfiedBy());
                }

                // Null when the prefix selected no query, so callers must handle a null result.
                if (resultado != null)
                {
                    retorno = resultado.ToList();
                }
            }
            return retorno;
        }

        /// <summary>
        /// Método ObtenerTodos
        /// </summary>
        /// <returns>Lista con objetos de tipo Embalaje</returns>
        public List<Embalaje> ObtenerTodos()
        {
            return _context.EmbalajeRepositorio.GetAll().ToList();
        }
    }
}
