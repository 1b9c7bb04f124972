using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosTalla;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of ArticuloTalla rows, with the same prefix rules as the other
    /// quick searches.
    /// </summary>
    public class ArticuloTallaService : IArticuloTallaService
    {
        private IUnitOfWork _context;

        public ArticuloTallaService(IUnitOfWork context)
        {
            _context = context;
        }

        #region Métodos Públicos

        /// <summary>
        /// Returns null, not an empty list, when the filter is empty, is a bare ".", or starts with
        /// '*', '?' or ';'. Upper-casing happens before matching, so ".t1" searches code "T1"; a
        /// null filter returns null too.
        /// </summary>
        public List<ArticuloTalla> BusquedaRapida(string filtro)
        {
            // Resultados de la búsqueda
            List<ArticuloTalla> datosEncontrados = null;

            // La Search Pattern a utilizar
            Specification<ArticuloTalla> codigoFiltro = null;


            // Si no estamos buscando datos de forma extraña
            if (!string.IsNullOrEmpty(filtro))
            {
                // Se pasa todo a mayúsculas
                filtro = filtro.ToUpper();

                // Nos guardamos el filtro sin caracteres extraños, por si lo usamos después
                String sobranteFiltro = filtro.Substring(1);

                // Aplicamos la específicación más concreta
                IQueryable<ArticuloTalla> results = null;

                // Comenzamos a analizar las condiciones
                switch (filtro[0])
                {
                    // Si el filtro comienza x "%" quiere decir que queremos traernos todos los datos
                    case '%':
                        results = _context.ArticuloTallaRepositorio.GetAll();
                        break;

                    // Si el filtro comienza por un "." quiere decir que la búsqueda es el código del artículo
                    case '.':
                        if (sobranteFiltro != "")
                            codigoFiltro = new CodigoIgualSpecification(sobranteFiltro);
                        break;

                    // Los filtros que comienzan por "*", "?" o ";" no se consideran en este caso
                    case '*':
                    case '?':
                    case ';':
                        break;
                    default:
                        // No prefix recognised, so the whole upper-cased filter, first character
                        // included, is matched against the name.
                        codigoFiltro = new NombreArticuloTallaContieneSpecification(filtro);
                        break;
                }

                // Si hay una especificación que aplicar
                if (codigoFiltro != null)
                    results = _context.ArticuloTallaRepositorio.Get(codigoFiltro.SatisfiedBy());


                if (results != null)
                    datosEncontrados = results.ToList<ArticuloTalla>();
            }

            // Devolvemos los datos encontrados
            return datosEncontrados;
        }

        public List<ArticuloTalla> ObtenerTodos()
        {
            return _context.ArticuloTallaRepositorio.GetAll().ToList<ArticuloTalla>();
        }
        #endregion
    }
}
