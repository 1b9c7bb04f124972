/*
 * Keeps the lines of articles to receive for a supplier order, keyed by the order's id and local
 * id: listing, adding, changing the quantity and deleting. Every public method first passes its
 * connection string to Conexion, which may retarget the shared context, and each write saves at
 * once. Nuevo merges: if the order already has a line for the article, it adds the new quantity to
 * it through Actualizar instead of inserting a second line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Linq.Expressions;
using System.Transactions;
using VeltaVik.GarlaTo.Servicios.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs;

namespace VeltaVik.GarlaTo.Servicios
{
    public class PedidoArticuloRecibirService : IPedidoArticuloRecibirService
    {
        private readonly IUnitOfWork _context;

        public PedidoArticuloRecibirService(IUnitOfWork context)
        {
            _context = context;
        }

        private void Conexion(string conexionBd)
        {
            // An empty string, the default of every caller, leaves the current connection
            // unchanged.
            if (conexionBd != string.Empty)
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
        }

        public List<PedidoArticuloRecibir> ObtenerPorPedido(int idPedidoPr, int idLocalPedidoPr, string conexionBd = "")
        {
            Conexion(conexionBd);
            // Both order keys must match; "Articulo" is passed along to the repository with the
            // filter.
            return _context.PedidoArticuloRecibirRepositorio.Get(p => p.IdPedidoPr == idPedidoPr && p.IdLocalPedidoPr == idLocalPedidoPr, null, "Articulo").ToList();
        }


        public PedidoArticuloRecibir Nuevo(int idPedidoPr, int idLocalPedidoPr, int idArticulo, decimal cantidad, string conexionBd = "")
        {
            Conexion(conexionBd);
            // Finds lines for the same article in the same order, the duplicate that Nuevo merges
            // into.
            var existente = _context.PedidoArticuloRecibirRepositorio.Get(p => p.IdArticulo == idArticulo && p.IdPedidoPr == idPedidoPr &&
                        p.IdLocalPedidoPr == idLocalPedidoPr).ToList();

            if (existente.Count > 0)
            {
                // Adds to the stored quantity, e.g. 3 stored plus 2 new gives 5; only the first
                // match is used.
                Actualizar(existente[0].Id, existente[0].IdLocal, cantidad + existente[0].Cantidad, conexionBd);
                return existente[0];
            }
            else
            {
                // Both dates are set to now and creator and modifier to 1; Id and IdLocal are not
                // set here.
                PedidoArticuloRecibir pedidoArtRecibir = new PedidoArticuloRecibir()
                {
                    Cantidad = cantidad,
                    IdArticulo = idArticulo,
                    IdPedidoPr = idPedidoPr,
                    IdLocalPedidoPr = idLocalPedidoPr,
                    FechaAlta = DateTime.Now,
                    FechaModificacion = DateTime.Now,
                    IdCreador = 1,
                    IdModificador = 1
                };
                _context.PedidoArticuloRecibirRepositorio.Insert(pedidoArtRecibir);
                // Saved immediately, so the returned line is already persisted.
                _context.Save();
                return pedidoArtRecibir;
            }

        }

        public void Borrar(int id, int idLocal, string conexionBd = "")
        {
            Conexion(conexionBd);
            // Looked up by the composite key of id and local id.
            var pedidoArtRecibir = _context.PedidoArticuloRecibirRepositorio.GetByIdLocal(id, idLocal);
            _context.PedidoArticuloRecibirRepositorio.Delete(pedidoArtRecibir);
            _context.Save();
        }

        public void Actualizar(int id, int idLocal, decimal cantidad, string conexionBd = "")
        {
            Conexion(conexionBd);
            var pedidoArtRecibir = _context.PedidoArticuloRecibirRepositorio.GetByIdLocal(id, idLocal);
            // Replaces the quantity; adding to it is done by Nuevo before calling here.
            pedidoArtRecibir.Cantidad = cantidad;
            _context.PedidoArticuloRecibirRepositorio.Update(pedidoArtRecibir);
            _context.Save();
        }
    }
}
