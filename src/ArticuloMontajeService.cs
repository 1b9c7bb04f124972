using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosMontaje;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of ArticuloMontaje rows through the unit of work's repository;
    /// the unit of work is shared with the caller, not created here.
    /// </summary>
    public class ArticuloMontajeService : IArticuloMontajeService
    {
        private IUnitOfWork _context;

        public ArticuloMontajeService(IUnitOfWork context)
        {
            _context = context;
        }

        #region Métodos Públicos

        /// <summary>
        /// Returns null, not an empty list, for an empty or null filter, for a '.' with nothing
        /// after it and for a filter starting with '*', '?' or ';'. The filter is upper-cased before matching, so ".abc" searches code "ABC".
        /// </summary>
        public List<ArticuloMontaje> BusquedaRapida(string filtro)
        {
            // Resultados de la búsqueda
            List<ArticuloMontaje> datosEncontrados = null;

            // La Search Pattern a utilizar
            Specification<ArticuloMontaje> codigoFiltro = null;


            // Si no estamos buscando datos de forma extraña
            if (!string.IsNullOrEmpty(filtro))
            {
                // Se pasa todo a mayúsculas
                filtro = filtro.ToUpper();

                // Nos guardamos el filtro sin caracteres extraños, por si lo usamos después
                String sobranteFiltro = filtro.Substring(1);

                // Aplicamos la específicación más concreta
                IQueryable<ArticuloMontaje> results = null;

                // Comenzamos a analizar las condiciones
                switch (filtro[0])
                {
                    // Si el filtro comienza x "%" quiere decir que queremos traernos todos los datos
                    case '%':
                        results = _context.ArticuloMontajeRepositorio.GetAll();
                        break;

                    // Si el filtro comienza por un "." quiere decir que la búsqueda es el código del artículo
                    case '.':
                        // A bare "." leaves no specification and no query, so the result stays
                        // null.
                        if (sobranteFiltro != "")
                            codigoFiltro = new CodigoIgualSpecification(sobranteFiltro);
                        break;

                    // Los filtros que comienzan por "*", "?" o ";" no se consideran en este caso
                    case '*':
                    case '?':
                    case ';':
                        break;
                    default:
                        // The whole upper-cased filter is used here, first character included,
                        // since no prefix was recognised.
                        codigoFiltro = new NombreArticuloMontajeContieneSpecification(filtro);
                        break;
                }

                // Si hay una especificación que aplicar
                if (codigoFiltro != null)
                    results = _context.ArticuloMontajeRepositorio.Get(codigoFiltro.SatisfiedBy());


                if (results != null)
                    datosEncontrados = results.ToList<ArticuloMontaje>();
            }

            // Devolvemos los datos encontrados
            return datosEncontrados;
        }

        public List<ArticuloMontaje> ObtenerTodos()
        {
            return _context.ArticuloMontajeRepositorio.GetAll().ToList<ArticuloMontaje>();
        }
        #endregion
    }
}
