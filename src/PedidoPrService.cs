using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.PedidosPr;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Tipos;
using VeltaVik.GarlaTo.Servicios.DTOs.PedidoPr;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class PedidoPrService : IPedidoPrService
    {
        private IUnitOfWork _context;
        public PedidoPrService(IUnitOfWork context)
        {
            _context = context;
        }
        public List<PedidoPrBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            // pasamos a mayusculas la cadena de busqueda
            List<PedidoPrBusquedaRapidaDTO> pedidosEncontrados = null;
            Specification<PedidoPr> pedPrSpecification = null;
            // An empty or null filter skips the search entirely and the method returns null, not an
            // empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // filtro[0] is the command character and s is the rest of the text; for ".123" s
                // is "123". With a single character, s is empty.
                string s = filtro.Substring(1);

                // Esta variable la usamos para chequear que se pasa por alguna de las condiciones switch y luego aplicar
                // el patrón según seleccionemos todos, o alguno concreto
                IQueryable<PedidoPr> pedidos = null;
                // A leading '%' lists every order, with no specification applied.
                if (filtro[0] == '%')
                {
                    pedidos = _context.PedidoPrRepositorio.GetAll("Proveedor, Obra, Creador, Modificador");
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            // A lone "." leaves the specification null, so nothing is queried and
                            // the result is null.
                            if (s != "")
                            {
                                // buscamos el pedido por código igual
                                pedPrSpecification = new CodigoIgualSpecification(s);
                            }
                            break;
                        // '*', '?' and ';' are recognised but build no specification, so these
                        // prefixes also return null.
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            // buscamos pedido por nombre
                            pedPrSpecification = new NombrePedidoPrContieneSpecification(filtro);
                            break;
                    }

                    // Si se pasó por alguna de las condiciones anteriores, entonces aplicamos el patrón specification
                    if (pedPrSpecification != null)
                    {
                        pedidos = _context.PedidoPrRepositorio.Get(pedPrSpecification.SatisfiedBy(), null, "Obra, Proveedor, Creador, Modificador");
                    }
                }

                // Si en la anterior opción encontramos algún valor, entonces cogemos los pedidos y transformamos en DTO 
                // para enviar el resultado. En caso contrario, devolvemos nulo
                if (pedidos != null)
                {
                    // Recogemos en una variable todos los locales y todas las empresas
                    IQueryable<Local> locales = _context.LocalRepositorio.GetAll("");
                    IQueryable<Empresa> empresas = _context.EmpresaRepositorio.GetAll("");
                    IQueryable<Obra> obras = _context.ObraRepositorio.GetAll("");
                    // Reached only when some branch produced a query, so an empty match gives an
                    // empty list, while an unhandled prefix gives null.
                    // Vamos a utilizar la sintaxis lambda
                    pedidosEncontrados = pedidos.Join(locales, ped => ped.IdLocalRecepcion, loc => loc.Id, (ped,loc) => new { ped, loc }).
                        Join(empresas, h => h.loc.IdEmpresa, emp => emp.Id, (h, emp) => new
                        {
                            TipoDoc = h.ped.TipoDoc.ToString(),
                            Proveedor = h.ped.Proveedor.Nombre,
                            CodigoVisualizacion = h.ped.CodigoVisualizacion,
                            Ref_Ped_Prov = h.ped.NumeroPedidoProveedor,
                            Fecha = h.ped.Fecha,
                            FechaEntrega = h.ped.FechaEntrega,
                            DTrans = 0,
                            TotalBase = h.ped.TotalBase,
                            Cuota = h.ped.Importe - h.ped.TotalBase,
                            Total = h.ped.Importe,
                            Obra = h.ped.Obra.Nombre,
                            Id = h.ped.Id,
                            IdLocal = h.ped.IdLocal,
                            FechaAlta = h.ped.FechaAlta,
                            FechaModificacion = h.ped.FechaModificacion,
                            Numero = h.ped.Numero,
                            Serie = h.ped.Serie,
                            Empresa = emp.NombreFiscal,
                            Creador = h.ped.Creador.Sh,
                            Modificador = h.ped.Modificador.Sh,
                            Recepcion = h.loc.Sh
                        }).AsEnumerable().
                        Select(x => new PedidoPrBusquedaRapidaDTO()
                        {
                            TipoDoc = x.TipoDoc,
                            Proveedor = x.Proveedor,
                            CodigoVisualizacion = x.CodigoVisualizacion,
                            Ref_Ped_Prov = x.Ref_Ped_Prov,
                            Fecha = x.Fecha,
                            FechaEntrega = x.FechaEntrega,
                            DTrans = x.DTrans,
                            TotalBase = x.TotalBase,
                            Cuota = x.Cuota,
                            Total = x.Total,
                            Obra = x.Obra,
                            Id = x.Id,
                            IdLocal = x.IdLocal,
                            FechaAlta = x.FechaAlta,
                            FechaModificacion = x.FechaModificacion,
                            Numero = x.Numero,
                            Serie = x.Serie,
                            Empresa = x.Empresa,
                            Creador = x.Creador,
                            Modificador = x.Modificador,
                            Recepcion = x.Recepcion
                        }).ToList();
                }
            }
            return pedidosEncontrados;
        }

        public List<PedidoPr> ObtenerTodos()
        {
            return _context.PedidoPrRepositorio.GetAll("").ToList();
        }

        /// <summary>
        /// Returns null when the id matches no order, or when the order's local or company is
        /// missing from the joins. Orders are keyed by Id and IdLocal: when several locals hold
        /// an order with this id, the first one found is returned.
        /// </summary>
        public PedidoPrBusquedaRapidaDTO ObtenerPorId(int id)
        {
            PedidoPrBusquedaRapidaDTO pedidoEncontrado = null;

            // The include list adds Local and LineasPedidoPr beyond what the quick search loads,
            // so that the lines travel with the DTO.
            var ped = _context.PedidoPrRepositorio.Get(p => p.Id == id, null, "Proveedor, Obra, Creador, Modificador, Local, LineasPedidoPr");
            if (ped != null)
            {
                // Recogemos en una variable todos los locales y todas las empresas
                IQueryable<Local> locales = _context.LocalRepositorio.GetAll("");
                IQueryable<Empresa> empresas = _context.EmpresaRepositorio.GetAll("");
                IQueryable<Obra> obras = _context.ObraRepositorio.GetAll("");

                // Vamos a utilizar la sintaxis lambda
                pedidoEncontrado = ped.Join(locales, pe => pe.IdLocalRecepcion, loc => loc.Id, (pe, loc) => new { pe, loc }).
                    Join(empresas, h => h.loc.IdEmpresa, emp => emp.Id, (h, emp) => new
                    {
                        TipoDoc = h.pe.TipoDoc.ToString(),
                        Proveedor = h.pe.Proveedor.Nombre,
                        CodigoVisualizacion = h.pe.CodigoVisualizacion,
                        Ref_Ped_Prov = h.pe.NumeroPedidoProveedor,
                        Fecha = h.pe.Fecha,
                        FechaEntrega = h.pe.FechaEntrega,
                        DTrans = 0,
                        TotalBase = h.pe.TotalBase,
                        Cuota = h.pe.Importe - h.pe.TotalBase,
                        Total = h.pe.Importe,
                        Obra = h.pe.Obra.Nombre,
                        Id = h.pe.Id,
                        IdLocal = h.pe.IdLocal,
                        FechaAlta = h.pe.FechaAlta,
                        FechaModificacion = h.pe.FechaModificacion,
                        Numero = h.pe.Numero,
                        Serie = h.pe.Serie,
                        Empresa = emp.NombreFiscal,
                        Creador = h.pe.Creador.Sh,
                        Modificador = h.pe.Modificador.Sh,
                        Recepcion = h.loc.Sh,
                        IdProveedor = h.pe.Proveedor.Id,
                        Lineas = h.pe.LineasPedidoPr
                    }).AsEnumerable().
                    Select(x => new PedidoPrBusquedaRapidaDTO()
                    {
                        TipoDoc = x.TipoDoc,
                        Proveedor = x.Proveedor,
                        CodigoVisualizacion = x.CodigoVisualizacion,
                        Ref_Ped_Prov = x.Ref_Ped_Prov,
                        Fecha = x.Fecha,
                        FechaEntrega = x.FechaEntrega,
                        DTrans = x.DTrans,
                        TotalBase = x.TotalBase,
                        Cuota = x.Cuota,
                        Total = x.Total,
                        Obra = x.Obra,
                        Id = x.Id,
                        IdLocal = x.IdLocal,
                        FechaAlta = x.FechaAlta,
                        FechaModificacion = x.FechaModificacion,
                        Numero = x.Numero,
                        Serie = x.Serie,
                        Empresa = x.Empresa,
                        Creador = x.Creador,
                        Modificador = x.Modificador,
                        Recepcion = x.Recepcion,
                        IdProveedor = x.IdProveedor,
                        Lineas = x.Lineas
                    }).ToList().FirstOrDefault();
                if (pedidoEncontrado != null)
                {
                    // Buscamos los articulos de proveedor de las lineas
                    foreach (var linea in pedidoEncontrado.Lineas)
                    {
                        linea.ArticuloProveedor = _context.ArticuloProveedorRepositorio.Get(a => a.IdArticulo == linea.IdArticulo && a.IdProveedor == linea.IdProveedor
                        && a.IdLocal == linea.IdLocal, null, "").FirstOrDefault();
                    }
                }
            }
            return pedidoEncontrado;
        }

        /// <summary>
        /// An empty or null conexionBd keeps the current connection.
        /// </summary>
        public List<PedidoPr> ObtenerPendientes(string conexionBd = "")
        {
            // para el script de cambio de tipo doc
            if (!string.IsNullOrEmpty(conexionBd))
            {
                // This overwrites the connection string on the shared context. The change persists
                // for every later call made through this unit of work, not only this one.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            return _context.PedidoPrRepositorio.ObtenerPedidosPendientes();
        }
    }
}
