/*
 * Reads LAlbaranPr lines through the unit of work. ObtenerTodos returns the entities as they are,
 * while BusquedaLista builds a query from the filter's first character. It loads the lines with
 * their header, supplier, article and audit users, then flattens each one into a DTO for display.
 * The DTO's purchase price comes from the ArticuloProveedor rows, which are read in full once per
 * search and matched in memory.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Especificacion.LAlbaranesPr;
using VeltaVik.GarlaTo.Servicios.DTOs.LAlbaranPr;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Service for these lines: the full listing and a quick search.
    /// </summary>
    public class LAlbaranPrService:ILAlbaranPrService
    {
        private IUnitOfWork _context;
        /// <summary>
        /// Include paths for the search queries. Every navigation that the DTO projection reads is
        /// listed here, so a new DTO field that reads another related entity needs its path added.
        /// </summary>
        private const string Incluir = "AlbaranPr, AlbaranPr.Proveedor, Articulo, Articulo.Seccion, Articulo.Familia, Articulo.Subfamilia, Articulo.Marca, Creador, Modificador";

        public LAlbaranPrService(IUnitOfWork context)
        {
            _context = context;
        }


        public List<LAlbaranPr> ObtenerTodos()
        {
            return _context.LAlbaranPrRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// Quick search by prefix: '%' returns all, '.' matches the code exactly, '*', '?' and ';'
        /// give null, and any other first character searches by name. Each line is projected with
        /// its delivery note's header, its article and the supplier's row for that article.
        /// </summary>
        public List<LAlbaranPrBusquedaRapidaDTO> BusquedaLista(string filtro)
        {
            List<LAlbaranPrBusquedaRapidaDTO> resultList = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string filtroBusqueda = filtro.Substring(1);
                Specification<LAlbaranPr> spec = null;
                IQueryable<LAlbaranPr> resultQuery = null;
                // '%' takes its own branch and loads every line with the includes, without a
                // specification.
                if (filtro[0] == '%')
                    resultQuery = _context.LAlbaranPrRepositorio.GetAll(Incluir);
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            // A bare '.' leaves the code empty and sets no specification, so the
                            // method returns null.
                            if (filtroBusqueda != "")
                                spec = new CodigoIgualSpecification(filtroBusqueda);
                            break;
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // The name search gets the whole upper-cased filter, first character
                            // included.
                            spec = new NombreLAlbaranPrContieneSpecification(filtro);
                            break;
                    }
                    if (spec != null)
                    {
                        resultQuery = _context.LAlbaranPrRepositorio.Get(spec.SatisfiedBy(), null, Incluir);
                    }
                }

                // resultQuery is null for '*', '?', ';' and a bare '.', so those inputs give null,
                // not an empty list.
                if (resultQuery != null)
                {
                    // All supplier-article rows are loaded once per search, with no includes,
                    // rather than queried once per line.
                    List<ArticuloProveedor> articulosProveedor = _context.ArticuloProveedorRepositorio.GetAll("").ToList();
                    // The amounts are double in the DTO, so they are converted once the lines are in memory.
                    resultList = resultQuery.AsEnumerable().Select(l =>
                    {
                        // The supplier's row must match the line's article, the header's supplier
                        // and the line's IdLocal. The first match is used, and no match leaves
                        // PrecioCompra at 0.
                        var artPro = articulosProveedor.FirstOrDefault(a => a.IdArticulo == l.IdArticulo && a.IdProveedor == l.AlbaranPr?.IdProveedor
                            && a.IdLocal == l.IdLocal);
                        // Missing related rows give null text fields through the ?. chains instead
                        // of throwing; both IdLocal fields take the line's IdLocal.
                        return new LAlbaranPrBusquedaRapidaDTO()
                        {
                            TipoDoc = l.AlbaranPr?.TipoDoc.ToString(),
                            FechaEntrega = l.AlbaranPr?.FechaEntrega,
                            Codigo = l.Articulo?.CodArticulo.ToString(),
                            Seccion = l.Articulo?.Seccion?.Nombre,
                            Familia = l.Articulo?.Familia?.Nombre,
                            Subfamilia = l.Articulo?.Subfamilia?.Nombre,
                            Marca = l.Articulo?.Marca?.Nombre,
                            Articulo = l.Articulo?.Descripcion,
                            Concepto = l.Concepto,
                            Cant = (double)l.Cantidad,
                            Precio = (double)l.Precio,
                            PrecioCompra = (double)(artPro?.Precio ?? 0),
                            Iva = (double)l.TasaIva,
                            Dto = (double)l.TasaDto,
                            Total = (double)l.Importe,
                            Proveedor = l.AlbaranPr?.Proveedor?.Nombre,
                            IdAlbaran = l.IdAlbaranPr,
                            IdLocalAlbaran = l.IdLocal,
                            IdLineas = l.Id,
                            IdLocalLineas = l.IdLocal,
                            Creador = l.Creador?.Sh,
                            Modificador = l.Modificador?.Sh,
                            FechaAlta = l.FechaAlta,
                            FechaModificacion = l.FechaModificacion
                        };
                    }).ToList();
                }
            }
            return resultList;
        }
    }
}
