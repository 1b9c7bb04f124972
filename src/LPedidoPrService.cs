/*
 * Runs the quick search over purchase-order lines and returns flat DTO rows for a results grid.
 * The first character of the filter picks the query. The repository then loads the matching lines
 * together with the related entities listed in Incluir. In a second read, all supplier-article
 * rows are loaded so that each line can take its supplier reference and purchase price in memory.
 * ObtenerTodos returns the raw entities without those related entities.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.LPedidosPr;
using VeltaVik.GarlaTo.Servicios.DTOs.LPedidoPr;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LPedidoPrService : ILPedidoPrService
    {
        private IUnitOfWork _context;
        /// <summary>
        /// Comma-separated navigation paths given to the repository by both the '%' query and the
        /// specification query. Each line arrives with its order, that order's supplier, the
        /// article with its section, family, subfamily and brand, and the creating and modifying
        /// users. The projection below reads all of these.
        /// </summary>
        private const string Incluir = "PedidoPr, PedidoPr.Proveedor, Articulo, Articulo.Seccion, Articulo.Familia, Articulo.Subfamilia, Articulo.Marca, Creador, Modificador";

        public LPedidoPrService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Loads every line without the Incluir paths, so no related entities are asked for here.
        /// </summary>
        public List<LPedidoPr> ObtenerTodos()
        {
            return _context.LPedidoPrRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// Quick search by prefix: '%' returns all, '.' matches the code exactly, '*', '?' and ';'
        /// give null, and any other first character searches by name. Each line is projected with
        /// its order's header, its article and the supplier's row for that article.
        /// </summary>
        public List<LPedidoPrBusquedaRapidaDTO> BusquedaLista(string filtro)
        {
            List<LPedidoPrBusquedaRapidaDTO> resultList = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Everything after the first character. For a one-character filter such as "." it
                // is empty, which the '.' case checks before it builds a specification.
                string filtroBusqueda = filtro.Substring(1);
                Specification<LPedidoPr> spec = null;
                IQueryable<LPedidoPr> resultQuery = null;
                if (filtro[0] == '%')
                    resultQuery = _context.LPedidoPrRepositorio.GetAll(Incluir);
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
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
                            // Receives the whole upper-cased filter with its first character:
                            // typing "abc" searches for "ABC", not "BC".
                            spec = new NombreLPedidoPrContieneSpecification(filtro);
                            break;
                    }
                    // For '*', '?', ';' or a bare ".", spec stays null, so resultQuery stays null
                    // and the method returns null rather than an empty list.
                    if (spec != null)
                    {
                        resultQuery = _context.LPedidoPrRepositorio.Get(spec.SatisfiedBy(), null, Incluir);
                    }
                }

                if (resultQuery != null)
                {
                    // Every supplier-article row is read into memory once. Each order line then
                    // scans this list for the row with the same article, supplier and local id.
                    // When none matches, Ref_Pro is null and PrecioCompra falls back to 0.
                    List<ArticuloProveedor> articulosProveedor = _context.ArticuloProveedorRepositorio.GetAll("").ToList();
                    // The amounts are double in the DTO, so they are converted once the lines are in memory.
                    resultList = resultQuery.AsEnumerable().Select(l =>
                    {
                        var artPro = articulosProveedor.FirstOrDefault(a => a.IdArticulo == l.IdArticulo && a.IdProveedor == l.IdProveedor
                            && a.IdLocal == l.IdLocal);
                        return new LPedidoPrBusquedaRapidaDTO()
                        {
                            TipoDoc = l.PedidoPr?.TipoDoc.ToString(),
                            FechaEntrega = l.PedidoPr?.FechaEntrega,
                            Codigo = l.Articulo?.CodArticulo.ToString(),
                            Seccion = l.Articulo?.Seccion?.Nombre,
                            Familia = l.Articulo?.Familia?.Nombre,
                            Subfamilia = l.Articulo?.Subfamilia?.Nombre,
                            Marca = l.Articulo?.Marca?.Nombre,
                            Articulo = l.Articulo?.Descripcion,
                            Ref_Pro = artPro?.Referencia,
                            Concepto = l.Concepto,
                            Cant = (double)l.Cantidad,
                            Pte = (double)l.CantidadPendiente,
                            Precio = (double)l.Precio,
                            PrecioCompra = (double)(artPro?.Precio ?? 0),
                            Iva = (double)l.TasaIva,
                            Dto = (double)l.TasaDto,
                            Total = (double)l.Importe,
                            Proveedor = l.PedidoPr?.Proveedor?.Nombre,
                            IdPedido = l.IdPedidoPr,
                            IdLocalPedido = l.IdLocal,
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
