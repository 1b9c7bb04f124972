/*
 * Runs the quick search over repair lines and flattens each match into a DTO for display. The
 * first filter character picks either the whole table or a code or description specification. Both
 * kinds of query load the same include paths. This lets the in-memory projection read the repair
 * header, the article classifications and the users, and substitute empty strings for missing
 * values. ObtenerTodos returns the bare entities.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;
using System;
using VeltaVik.GarlaTo.Dominio.Especificacion.LReparaciones;
using VeltaVik.GarlaTo.Servicios.DTOs.LReparacion;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LReparacionService : ILReparacionService
    {
        private IUnitOfWork _context;

        public LReparacionService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Busqueda de registro por filtro: '%' lists all, '.' matches the code that follows, '*',
        /// '?' and ';' return null, and any other start searches descriptions with the whole
        /// upper-cased text. Each line comes with its repair's header.
        /// </summary>
        public List<LReparacionBusquedaRapidaDTO> BusquedaLista(string filtro)
        {
            List<LReparacionBusquedaRapidaDTO> _catalogos = null;
            Specification<LReparacion> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string valor = filtro.Substring(1);
                IQueryable<LReparacion> lista = null;
                // Include paths for the repair header's client, shipping address, seller,
                // technician and site, for the article's classifications and for both users. Both
                // queries below use them, and the projection depends on them.
                string incluir = "Reparacion.Cliente, Reparacion.DireccionEnvio, Reparacion.Vendedor, Reparacion.Tecnico, Reparacion.Obra, "
                    + "Articulo.Seccion, Articulo.Familia, Articulo.Subfamilia, Articulo.Marca, Creador, Modificador";

                // The '%' case assigns lista directly and never sets spec, so the later spec check
                // leaves that full query in place.
                switch (filtro[0])
                {
                    case '%':
                        lista = _context.LReparacionRepositorio.GetAll(incluir);
                        break;
                    case '.':
                        if (valor != String.Empty) spec = new CodigoIgualSpecification(valor);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // Passes the full filter, first character included: "tor" is searched as
                        // "TOR".
                        spec = new NombreLReparacionContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.LReparacionRepositorio.Get(spec.SatisfiedBy(), null, incluir);
                }
                // Remains null for '*', '?', ';', a lone "." or an empty filter, which makes the
                // method return null.
                if (lista != null)
                {
                    // AsEnumerable is needed because the ?. operators cannot appear in an
                    // expression tree. Missing related entities become "", except Descripcion,
                    // which is copied unchanged. Quantities and amounts are cast to double, while
                    // Iva and Dto are assigned as they are.
                    _catalogos = lista.AsEnumerable().Select(l => new LReparacionBusquedaRapidaDTO
                    {
                        Fecha = l.Reparacion?.Fecha,
                        Vendedor = l.Reparacion?.Vendedor?.Sh ?? "",
                        Tecnico = l.Reparacion?.Tecnico?.Sh ?? "",
                        Codigo = l.Articulo?.CodArticulo.ToString() ?? "",
                        Seccion = l.Articulo?.Seccion?.Nombre ?? "",
                        Familia = l.Articulo?.Familia?.Nombre ?? "",
                        Subfamilia = l.Articulo?.Subfamilia?.Nombre ?? "",
                        Marca = l.Articulo?.Marca?.Nombre ?? "",
                        Articulo = l.Articulo?.Descripcion ?? "",
                        Descripcion = l.Descripcion,
                        Cant = (double)l.Cantidad,
                        PrecioCompra = (double)l.PrecioCompra,
                        Precio = (double)l.Precio,
                        Iva = l.TasaIva,
                        Dto = l.TasaDto,
                        Total = (double)l.Importe,
                        M = l.M,
                        Cliente = l.Reparacion?.Cliente?.NombreComercial ?? "",
                        Direccion = l.Reparacion?.DireccionEnvio?.Dir ?? "",
                        Id = l.Id,
                        IdLocal = l.IdLocal,
                        Obra = l.Reparacion?.Obra?.Nombre ?? "",
                        Creador = l.Creador?.Sh ?? "",
                        Modificador = l.Modificador?.Sh ?? "",
                        FechaCreacion = l.FechaAlta,
                        FechaModificacion = l.FechaModificacion
                    }).ToList();
                }
            }
            return _catalogos;
        }

        /// <summary>
        /// Returns every repair line without includes.
        /// </summary>
        public List<LReparacion> ObtenerTodos()
        {
            return _context.LReparacionRepositorio.GetAll().ToList();
        }
    }
}
