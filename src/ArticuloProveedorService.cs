using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosProveedor;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of ArticuloProveedor rows; same prefix rules as the other
    /// quick searches: '%' all, '.' code, '*', '?', ';' nothing, anything else name.
    /// </summary>
    public class ArticuloProveedorService : IArticuloProveedorService
    {
        private IUnitOfWork _context;

        public ArticuloProveedorService(IUnitOfWork context)
        {
            _context = context;
        }

        #region Métodos Públicos

        /// <summary>
        /// Returns null, not an empty list, when the filter is empty, is a bare ".", or starts with
        /// '*', '?' or ';'. The filter is upper-cased first, so ".x12" searches code "X12"; a null
        /// filter returns null too.
        /// </summary>
        public List<ArticuloProveedor> BusquedaRapida(string filtro)
        {
            // Resultados de la búsqueda
            List<ArticuloProveedor> datosEncontrados = null;

            // La Search Pattern a utilizar
            Specification<ArticuloProveedor> codigoFiltro = null;


            // Si no estamos buscando datos de forma extraña
            if (!string.IsNullOrEmpty(filtro))
            {
                // Se pasa todo a mayúsculas
                filtro = filtro.ToUpper();

                // Nos guardamos el filtro sin caracteres extraños, por si lo usamos después
                String sobranteFiltro = filtro.Substring(1);

                // Aplicamos la específicación más concreta
                IQueryable<ArticuloProveedor> results = null;

                // Comenzamos a analizar las condiciones
                switch (filtro[0])
                {
                    // Si el filtro comienza x "%" quiere decir que queremos traernos todos los datos
                    case '%':
                        results = _context.ArticuloProveedorRepositorio.GetAll();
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
                        // No prefix recognised, so the full upper-cased filter, first character
                        // included, is the name to match.
                        codigoFiltro = new NombreArticuloProveedorContieneSpecification(filtro);
                        break;
                }

                // Si hay una especificación que aplicar
                if (codigoFiltro != null)
                    results = _context.ArticuloProveedorRepositorio.Get(codigoFiltro.SatisfiedBy());


                if (results != null)
                    datosEncontrados = results.ToList<ArticuloProveedor>();
            }

            // Devolvemos los datos encontrados
            return datosEncontrados;
        }

        public List<ArticuloProveedor> ObtenerTodos()
        {
            return _context.ArticuloProveedorRepositorio.GetAll().ToList<ArticuloProveedor>();
        }
        #endregion
    }
}
