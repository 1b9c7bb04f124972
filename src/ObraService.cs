/*
 * Loads obras (Obra) and attaches to each the open client invoice (FacturaCl whose EstaCerrado is
 * "N") that points to it by Id and IdLocal, copying the invoice id, local id and amount onto the
 * obra. ObtenerMesas works over every obra, ObtenerMesasPorSalon only over obras tied to the
 * tables (Mesa) of one salon and local, and ObtenerTodos returns obras with no invoice data. Each
 * public method may first overwrite the connection string of the shared context.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Linq.Expressions;
using VeltaVik.GarlaTo.Servicios.Entidades;
using VeltaVik.GarlaTo.Servicios;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ObraService : IObraService
    {
        /// <summary>
        /// Shared by all methods, so a connection string set by one call stays in place for later
        /// calls through this same unit of work.
        /// </summary>
        private IUnitOfWork _context;

        public ObraService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Obra> ObtenerMesas(string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                // An empty or null argument keeps the current database; any other value retargets
                // the context.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // Materialized so that Find works in memory and the same instances are modified and
            // returned.
            var obras = _context.ObraRepositorio.GetAll().ToList();
                      

            var facturas = _context.FacturaClRepositorio.Get(f => f.EstaCerrado == "N", null, "ListaAlbaranCl.ListaLAlbaranCl.Articulo");
                  

            foreach (var item in facturas)
            {
                // The match needs both Id and IdLocal; if two open invoices match one obra, the
                // later one overwrites the earlier values.
                var obra = obras.Find(o => o.Id == item.IdObra && o.IdLocal == item.IdLocalObra);
                if (obra != null)
                {
                    item.Obra = null;

                    // Para que backup no serialice Obra (referencia circular)
                    if (item.ListaAlbaranCl.Count > 0)
                    {
                        // Only the first albaran is cleared; the Count check avoids an index error
                        // on an invoice with none.
                        item.ListaAlbaranCl[0].Obra = null;
                    }

                    
                    obra.Factura = item;
                    obra.IdFacturaCl = item.Id;
                    obra.IdLocalFacturaCl = item.IdLocal;

                    obra.TotalFactura = item.Importe;
                }
            }
            // Obras with no open invoice come back with their fields as loaded.
            return obras;
        }

        public List<Obra> ObtenerMesasPorSalon(int idSalon, int idLocal, string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            var mesas = _context.MesaRepositorio.Get(
                m => m.IdSalon == idSalon &&
                     m.IdLocal == idLocal);
            var obras = _context.ObraRepositorio.GetAll();
            // Joins Mesa.IdObra to Obra.Id and then requires equal IdLocal, so an obra appears
            // once per matching mesa.
            var mesasObra = mesas.Join(obras, ms => ms.IdObra, me => me.Id, (ms, me) => new { ms, me })
                                 .Where(par => par.ms.IdLocal == par.me.IdLocal).Select(par => par.me).ToList();

            var facturas = _context.FacturaClRepositorio.Get(f => f.EstaCerrado == "N");

            // With no obras for the salon, the invoices are not walked.
            if (mesasObra.Count > 0)
            {
                foreach (var item in facturas)
                {
                    var obra = mesasObra.Find(o => o.Id == item.IdObra && o.IdLocal == item.IdLocalObra);
                    if (obra != null)
                    {
                        item.Obra = null;

                        // Para que backup no serialice Obra (referencia circular)
                        if (item.ListaAlbaranCl.Count>0)
                        {
                            item.ListaAlbaranCl[0].Obra = null;
                        }

                        // Unlike ObtenerMesas, the Factura reference itself is not set, only its
                        // keys and total.
                        obra.IdFacturaCl = item.Id;
                        obra.IdLocalFacturaCl = item.IdLocal;
                        obra.TotalFactura = item.Importe;
                    }
                }
            }
            return mesasObra; 
        }



        public List<Obra> ObtenerTodos(string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            return _context.ObraRepositorio.GetAll().ToList();
        }
    }
}
