/*
 * Keeps customer invoices that act as table orders. It creates an invoice for a table and waiter,
 * adds article and comment lines, deletes lines or whole invoices, prints order tickets and maps
 * invoices to order DTOs. Every method works through the one injected unit of work, and most call
 * Conexion first, which can replace the shared context's connection string. Each invoice is
 * handled through its first delivery note, ListaAlbaranCl[0], whose lines hold the articles. Line
 * changes are saved first, then lot links, stock and amount rows are adjusted and a second Save
 * commits them. PedirArticulo picks CrearFactura or AnadirArticulo by invoice id and returns the
 * result as a comanda DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.FacturasCl;
using VeltaVik.GarlaTo.Dominio.Tipos;
using VeltaVik.GarlaTo.Servicios.DTOs.FacturaCl;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// The editing methods load an invoice with its delivery note and lines, change it through
    /// FacturaCl's own methods (AddArticulo, AddComentario, DelLinea, CambiarVendedor,
    /// CambiarObra), mark the affected entities in the repositories and then call Save. Callers
    /// read the result from the returned objects, whose first delivery note's lines are re-sorted
    /// by Linea before returning.
    /// </summary>
    public class FacturaClService : IFacturaClService
    {
        /// <summary>
        /// Shared by every method: it supplies the repositories, the underlying Contexto and Save,
        /// so the connection string chosen by Conexion stays in effect for later calls on this
        /// instance.
        /// </summary>
        private IUnitOfWork _context;


        /// <summary>
        /// Constructor con inyeccion unitOfWork
        /// </summary>
        /// <param name="context"></param>
        public FacturaClService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// A null or empty value leaves the context's current connection string in place. So a call
        /// without conexionBd reuses whatever string an earlier call set.
        /// </summary>
        private void Conexion(string conexionBd = "")
        {
            if (!String.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
        }

        /// <summary>
        /// An Id of 0 marks an amount row not yet stored, so it is inserted; any other Id is
        /// updated. Nothing is saved here: each caller runs Save after both amount lists have been
        /// passed in.
        /// </summary>
        private void AddLImportes(List<LImportes> listaLIM)
        {
            foreach (var limporte in listaLIM)
            {
                if (limporte.Id == 0)
                    _context.LImportesRepositorio.Insert(limporte);
                else
                    _context.LImportesRepositorio.Update(limporte);
            }
        }

        /// <summary>
        /// ToList runs the query here, so the caller gets a materialized list rather than a
        /// deferred query.
        /// </summary>
        public List<FacturaCl> ObtenerTodos()
        {
            return _context.FacturaClRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists every invoice,
        /// ".CODE" the one of that code, any other text those whose table or site name contains
        /// the whole filter; "*", "?", ";" and an empty filter give null.
        /// </summary>
        public List<FacturaClBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<FacturaClBusquedaRapidaDTO> facturasEncontradas = null;
            Specification<FacturaCl> facturaSpecification = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                // Upper-casing happens before the split, so ".abc" looks for code "ABC".
                filtro = filtro.ToUpper();
                // The filter without its first character: ".123" gives "123", and "%" gives an
                // empty string.
                string s = filtro.Substring(1);
                IQueryable<FacturaCl> facturas = null;
                switch (filtro[0])
                {
                    case '%':
                        facturas = _context.FacturaClRepositorio.GetAll("Obra");
                        break;
                    case '.':
                        // A bare "." leaves s empty, so no specification is made, facturas stays
                        // null and the method returns null.
                        if (s != "")
                            facturaSpecification = new CodigoIgualSpecification(s);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The name search gets the whole filter, first character included, unlike
                        // the "." case.
                        facturaSpecification = new NombreFacturaClContieneSpecification(filtro);
                        break;
                }
                // The "%" case already set facturas and made no specification, so only the "." and
                // default cases query here, also including Obra.
                if (facturaSpecification != null)
                    facturas = _context.FacturaClRepositorio.Get(facturaSpecification.SatisfiedBy(), null, "Obra");

                // AsEnumerable moves the projection into memory. Cuota is derived as Importe minus
                // TotalBase: Importe 12.10 with TotalBase 10.00 gives Cuota 2.10. An invoice
                // without an Obra gets an empty Obra name.
                if (facturas != null)
                    facturasEncontradas = facturas.AsEnumerable().Select(f => new FacturaClBusquedaRapidaDTO()
                    {
                        Id = f.Id,
                        IdLocal = f.IdLocal,
                        Serie = f.Serie,
                        Numero = f.Numero,
                        Fecha = f.Fecha,
                        TotalBase = f.TotalBase,
                        Cuota = f.Importe - f.TotalBase,
                        Total = f.Importe,
                        Obra = f.Obra != null ? f.Obra.Nombre : ""
                    }).ToList();
            }
            return facturasEncontradas;
        }

        /// <summary>
        /// Returns the repository's new invoice as it comes; nothing is stored here.
        /// </summary>
        public FacturaCl NuevaFacturaDirecta()
        {
            return _context.FacturaClRepositorio.NuevaFacturaDirecta();
        }

        /// <summary>
        /// Crea nueva factura directa, asignando: Vendedor e Identificador de Mesa
        /// </summary>
        /// <param name="idEmpleado"></param>
        /// <param name="idMesa"></param>
        /// <param name="idLocalMesa"></param>
        /// <param name="conexionBd"></param>
        /// <returns></returns>
        public FacturaCl NuevaFacturaDirecta(int idEmpleado, int idMesa, int idLocalMesa, string conexionBd = "")
        {
            // Must run before any repository call so the lookups below use the requested database.
            Conexion(conexionBd);
            var facturaCl = _context.FacturaClRepositorio.NuevaFacturaDirecta();
            var vendedor = _context.EmpleadoRepositorio.GetById(idEmpleado);
            // An unknown employee id leaves the vendor the repository's new invoice already had.
            if (vendedor != null)
                facturaCl.CambiarVendedor(vendedor);
            // The table is an Obra found by its id and local pair; if none matches, the invoice
            // keeps its Obra unchanged.
            var mesa = _context.ObraRepositorio.GetByIdLocal(idMesa, idLocalMesa);
            if (mesa != null)
                facturaCl.CambiarObra(mesa);
            // The invoice is not inserted here; CrearFactura stores it together with its first
            // line.
            return facturaCl;
        }

        /// <summary>
        /// Returns null when no invoice matches. Otherwise only the first delivery note's lines are
        /// replaced by a new list sorted by Linea.
        /// </summary>
        public FacturaCl Obtener(int id, int idLocal, string conexionBd = "")
        {
            Conexion(conexionBd);
            var facturaCl = _context.FacturaClRepositorio.Obtener(id, idLocal);
            if (facturaCl != null)
            {
                if (facturaCl.ListaAlbaranCl.Count > 0 && facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
                    facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
            }
            return facturaCl;
        }

        public FacturaCl CrearFactura(FacturaCl facturaCl, int idArticulo, int idVendedor, int idTarifa, int idLocalTarifa, int idEmpresa, decimal cantidad, int idLote, int idLocalLote, string conexionBd = "")
        {
            Conexion(conexionBd);
            // If idVendedor matches no employee, the vendor already on the passed invoice is used
            // for the line and is set again below.
            var vendedor = _context.EmpleadoRepositorio.GetById(idVendedor);
            if (vendedor == null)
            {
                vendedor = facturaCl.Vendedor;
            }
            var articulo = _context.ArticuloRepositorio.Obtener(idArticulo);
            // A rate row with IdEmpresa 0 applies to every company, so it matches as well as the
            // company's own row; when both exist, the company's own row is taken, and a missing
            // rate passes null to AddArticulo.
            var tarifa =
            _context.LTarifaRepositorio.Get(l => l.IdTarifa == idTarifa && l.IdLocal == idLocalTarifa && l.IdArticulo == articulo.Id && (l.IdEmpresa == 0 || l.IdEmpresa == idEmpresa)).OrderByDescending(l => l.IdEmpresa).FirstOrDefault();

            // AddArticulo returns the delivery note line that was added. Its Id, IdLocal and
            // Articulo are used below for the lot link and the stock update.
            var albaranCl = facturaCl.AddArticulo(articulo, vendedor, tarifa, cantidad);
            albaranCl.Upc = _context.ArticuloRepositorio.ObtenerUpc(idArticulo, idLote, idLocalLote, false);

            facturaCl.CambiarVendedor(vendedor);
            // Obra and Cliente are attached before the insert, and the first delivery note is
            // given the very Obra instance the invoice holds.
            _context.ObraRepositorio.Attach(facturaCl.Obra);
            facturaCl.ListaAlbaranCl[0].Obra = facturaCl.Obra;

            _context.ClienteRepositorio.Attach(facturaCl.Cliente);
            //db. FacturaClsADD
            _context.FacturaClRepositorio.Insert(facturaCl);
            // This first Save stores the invoice and its line before the lot link is built, so the
            // link reads the line's Id and IdLocal after the line has been saved.
            _context.Save();

            //db. LoteDocsADD
            if (idLote > 0)
            {
                // Only made when idLote is greater than 0. Both creator and modifier are the
                // idVendedor argument, not the vendor resolved above.
                LoteDocs loteDoc = new LoteDocs();
                loteDoc.Cantidad = cantidad;
                loteDoc.CantidadRecibida = 0;
                loteDoc.IdCreador = idVendedor;
                loteDoc.IdModificador = idVendedor;
                loteDoc.IdLDocumento = albaranCl.Id;
                loteDoc.IdLocalLDocumento = albaranCl.IdLocal;
                loteDoc.IdLote = idLote;
                loteDoc.IdLocalLote = idLocalLote;
                loteDoc.TipoDocumento = "S";
                _context.LoteDocsRepositorio.Insert(loteDoc);
            }

            //db. LExistenciasUPD si Articulo.SiEsDeStock
            if (albaranCl.Articulo.SiEsDeStock)
                _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                     -albaranCl.Cantidad, idLote, idLocalLote, facturaCl.IdLocalOrigen);
            //db. LImportes Upd - LImportesADD
            AddLImportes(facturaCl.ListaLImportes);
            // The invoice's own amount rows were passed just above. The delivery note's rows
            // follow, each inserted or updated by its Id.
            AddLImportes(facturaCl.ListaAlbaranCl[0].ListaLImportes);
            // Commits the lot link, the stock change and both amount lists. The stock change runs
            // only for stock articles and passes the line quantity negated, so adding 3 units
            // passes -3 for that lot and IdLocalOrigen.
            _context.Save();

            return facturaCl;
        }

        public FacturaCl AnadirComentario(int idFactura, int idLocal, int idArticulo, string comentario, int idVendedor, string conexionBd = "")
        {
            // Single throws when no invoice or more than one matches the id and local pair.
            Conexion(conexionBd);
            FacturaCl facturaCl = null;
            // With idFactura 0 nothing is loaded and null is returned.
            if (idFactura != 0)
            {
                facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "ListaAlbaranCl, Vendedor, ListaAlbaranCl.ListaLAlbaranCl.Articulo").Single();

                // The comment line is assigned the invoice's stored vendor.
                var vendedor = facturaCl.Vendedor;

                // AddComentario returns the new line. Concepto is then set to the comment text,
                // which ObtenerComanda later shows as the line name.
                var albaranCl = facturaCl.AddComentario(comentario, idArticulo, vendedor);
                albaranCl.Concepto = comentario;

                _context.FacturaClRepositorio.Update(facturaCl);
                _context.AlbaranClRepositorio.Update(facturaCl.ListaAlbaranCl[0]);
                // The comment line is always inserted. AnadirArticulo instead checks the line's Id
                // to choose between insert and update.
                _context.LAlbaranClRepositorio.Insert(albaranCl);
                _context.Save();
            }
            // Same Linea ordering as Obtener, skipped when nothing was loaded.
            if (facturaCl != null && facturaCl.ListaAlbaranCl.Count > 0 && facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
                facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
            return facturaCl;
        }

        public FacturaCl AnadirArticulo(int idFactura, int idLocal, int idArticulo, int idVendedor, int idTarifa, int idLocalTarifa, int idEmpresa, decimal cantidad, int idLote, int idLocalLote, string conexionBd = "")
        {
            Conexion(conexionBd);
            FacturaCl facturaCl = null;
            // Same as in AnadirComentario: an id of 0 loads nothing and null is returned.
            if (idFactura != 0)
            {
                // The includes load the vendor and each line's article, which AddArticulo and the
                // stock check below read.
                facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "ListaAlbaranCl, Vendedor, ListaAlbaranCl.ListaLAlbaranCl.Articulo").Single();

                //db. FacturaClsLE (Par Tipo de Calculo Base" u "Cuota")
                var tipo = Convert.ToInt32(TipoDocumentoLImportes.FacturasCl);
                // The amount rows are loaded by document id, local and document type. AddArticulo
                // can then change them, and AddLImportes writes them back after the line is saved.
                facturaCl.ListaLImportes =
                    _context.LImportesRepositorio.Get(
                        l => l.IdDocumento == facturaCl.Id && l.IdLocalDocumento == facturaCl.IdLocal && l.TipoDocumento == tipo).ToList();
                // Same lookup for the first delivery note, with the AlbaranesCl document type
                // instead of FacturasCl.
                facturaCl.ListaAlbaranCl[0].ListaLImportes = _context.LImportesRepositorio.Get(l => l.IdDocumento == facturaCl.ListaAlbaranCl[0].Id && l.IdLocalDocumento == facturaCl.ListaAlbaranCl[0].IdLocal && l.TipoDocumento == (int)TipoDocumentoLImportes.AlbaranesCl).ToList();

                var vendedor = facturaCl.Vendedor;

                //db. ArticulosG
                var articulo = _context.ArticuloRepositorio.Obtener(idArticulo);
                //db. LTarifas
                var tarifa = _context.LTarifaRepositorio.Get(t => t.IdTarifa == idTarifa && t.IdLocal == idLocalTarifa && t.IdArticulo == articulo.Id
                    && (t.IdEmpresa == 0 || t.IdEmpresa == idEmpresa)).OrderByDescending(t => t.IdEmpresa).FirstOrDefault();

                // AddArticulo may return a line that already exists, so the Id check below decides
                // between Insert and Update.
                var albaranCl = facturaCl.AddArticulo(articulo, vendedor, tarifa, cantidad);
                // ESTABLECER ID.LOTE DOCUMENTO
                albaranCl.Upc = _context.ArticuloRepositorio.ObtenerUpc(idArticulo, idLote, idLocalLote, false);
                // Invoice and first delivery note are marked updated together with the line before
                // one Save.
                _context.FacturaClRepositorio.Update(facturaCl);
                _context.AlbaranClRepositorio.Update(facturaCl.ListaAlbaranCl[0]);
                if (albaranCl.Id == 0)
                    _context.LAlbaranClRepositorio.Insert(albaranCl);
                else
                    _context.LAlbaranClRepositorio.Update(albaranCl);
                // Saved before the lot link so the link reads the stored line's Id and IdLocal.
                _context.Save();

                //db. LoteDocsADD
                if (idLote > 0)
                {
                    // A new link is inserted on each call with idLote above 0, also when the line
                    // above was updated rather than inserted.
                    var loteDoc = new LoteDocs();
                    loteDoc.Cantidad = cantidad;
                    loteDoc.CantidadRecibida = 0;
                    loteDoc.IdCreador = idVendedor;
                    loteDoc.IdModificador = idVendedor;
                    loteDoc.IdLDocumento = albaranCl.Id;
                    loteDoc.IdLocalLDocumento = albaranCl.IdLocal;
                    loteDoc.IdLote = idLote;
                    loteDoc.IdLocalLote = idLocalLote;
                    loteDoc.TipoDocumento = "S";
                    _context.LoteDocsRepositorio.Insert(loteDoc);
                }

                //db. LExistenciasUPD si Articulo.SiEsDeStock
                if (albaranCl.Articulo.SiEsDeStock)
                    _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                         -albaranCl.Cantidad, idLote, idLocalLote, facturaCl.IdLocalOrigen);
                //db. LImportes Upd - LImportesADD
                AddLImportes(facturaCl.ListaLImportes);
                // Both amount lists are written after the stock update. The stock update, for
                // stock articles, again passes the line quantity negated.
                AddLImportes(facturaCl.ListaAlbaranCl[0].ListaLImportes);
                // Second Save: commits the lot link, the stock change and the amount rows.
                _context.Save();
            }
            if (facturaCl != null && facturaCl.ListaAlbaranCl.Count > 0 && facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
                facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
            return facturaCl;
        }


        public FacturaCl BorrarArticulo(int idFactura, int idLocal, int numLinea, string conexionBd = "")
        {
            // Loads the invoice without Vendedor; the lines' articles are included because the
            // stock branches below read them.
            Conexion(conexionBd);
            //db. FacturaCl
            var facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "ListaAlbaranCl, ListaAlbaranCl.ListaLAlbaranCl.Articulo").Single();

            //db. FacturaCl LE (Par Tipo de Calculo Base u Cuota)
            var tipo = Convert.ToInt32(TipoDocumentoLImportes.FacturasCl);
            // The amount rows are loaded before DelLinea so the deletion can adjust them, and
            // AddLImportes writes them back at the end.
            facturaCl.ListaLImportes =
                _context.LImportesRepositorio.Get(
                    l =>
                    l.IdDocumento == facturaCl.Id && l.IdLocalDocumento == facturaCl.IdLocal && l.TipoDocumento == tipo).ToList();
            facturaCl.ListaAlbaranCl[0].ListaLImportes = _context.LImportesRepositorio.Get(l => l.IdDocumento == facturaCl.ListaAlbaranCl[0].Id && l.IdLocalDocumento == facturaCl.ListaAlbaranCl[0].IdLocal && l.TipoDocumento == (int)TipoDocumentoLImportes.AlbaranesCl).ToList();

            //db. ColorDoc.ColorLinea Id.Albaran
            var idAlbaran = facturaCl.ListaAlbaranCl[0].Id;

            //db. LAlbaranCls.Linea
            var albaranCl =
                _context.LAlbaranClRepositorio.Get(
                    l =>
                    l.IdAlbaranCl == idAlbaran && l.IdLocal == idLocal && l.Linea == numLinea, null, "IvaTasa, Articulo")
                    .Single();

            // Three paths restore stock, and only for stock articles. A lot-controlled line with a
            // lot link returns its quantity to that lot and deletes the link. Any other line
            // returns it with lot 0 and local 0. The quantity is passed positive, undoing the
            // negated value used when the line was added.
            if (albaranCl.Articulo.PuedeControlLotes)
            {
                //db. ObtenemosLoteDeLAlbaranCli
                var loteDoc = _context.LoteDocsRepositorio.ObtenerPorLAlbaranCl(albaranCl.Id, albaranCl.IdLocal);

                // A lot-controlled line may have no link, since adding a line with idLote 0 never
                // creates one.
                if (loteDoc != null)
                {
                    _context.LoteDocsRepositorio.Delete(loteDoc);
                    //db. LExistenciaUPD (Par IdLote=0;IdLocalLote=0)
                    if (albaranCl.Articulo.SiEsDeStock)
                        _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                         albaranCl.Cantidad, loteDoc.IdLote, loteDoc.IdLocalLote, facturaCl.IdLocalOrigen);
                }
                else
                {
                    //db. LExistenciaUPD (Par IdLote=0;IdLocalLote=0)
                    if (albaranCl.Articulo.SiEsDeStock)
                        _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                         albaranCl.Cantidad, 0, 0, facturaCl.IdLocalOrigen);
                }
            }
            else
            {
                //db. LExistenciaUPD (Par IdLote=0;IdLocalLote=0)
                if (albaranCl.Articulo.SiEsDeStock)
                    _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                     albaranCl.Cantidad, 0, 0, facturaCl.IdLocalOrigen);

            }

            //db. FacturaCl DelLinea
            albaranCl = facturaCl.DelLinea(albaranCl);

            //eliminar comentarios asociados
            //db. LAlbaranCls COMENTARIOS ASOCIADOS
            // Buscamos Lineas de comentarios en caso de existir y los borramos.(- Tienen Mimsso SiEsCodigoBarras)
            var borrarListaAlbaranCl =
                _context.LAlbaranClRepositorio.Get(
                    l => l.IdAlbaranCl == idAlbaran && l.IdLocal == idLocal && l.Linea > numLinea, null).OrderBy(
                        l => l.Linea).ToList();
            if (borrarListaAlbaranCl.Count > 0)
            {
                foreach (var lineaComentario in borrarListaAlbaranCl)
                {
                    if (lineaComentario.Linea > numLinea)
                    {
                        // Any value other than "N", including null, counts as a comment line here
                        // and is deleted.
                        if (lineaComentario.EsLineaComentario == "N")
                        {
                            break;
                        }
                        _context.LAlbaranClRepositorio.Delete(lineaComentario);
                    }
                }
            }

            //db. FacturaCl UPD
            _context.FacturaClRepositorio.Update(facturaCl);
            _context.AlbaranClRepositorio.Update(facturaCl.ListaAlbaranCl[0]);
            // Deletes the line DelLinea returned, after the following comment lines were marked
            // for deletion.
            _context.LAlbaranClRepositorio.Delete(albaranCl);
            // First Save: commits the line and comment deletions, the lot-link deletion and the
            // stock change.
            _context.Save();

            //db. LImportesDelTotales Importe (Tipo de Calculo (Base o Cuota)) de FacturaCl y Albaran En
            AddLImportes(facturaCl.ListaLImportes);
            // The amount rows adjusted by DelLinea are inserted or updated by their Id, then
            // committed by the second Save.
            AddLImportes(facturaCl.ListaAlbaranCl[0].ListaLImportes);
            _context.Save();


            // Sorts the in-memory lines of the first delivery note by Linea for the caller.
            if (facturaCl.ListaAlbaranCl.Count > 0 && facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
                facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
            return facturaCl;
        }

        public FacturaCl BorrarComentario(int idFactura, int idLocal, int numLinea, string conexionBd = "")
        {
            // Unlike BorrarArticulo, no amount rows, stock or lot links are touched, and the
            // comment lines that follow are kept.
            Conexion(conexionBd);
            //db. FacturaCl
            var facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "ListaAlbaranCl, ListaAlbaranCl.ListaLAlbaranCl.Articulo").Single();
            //db. ColorDoc.ColorLinea Id.Albaran
            var idAlbaran = facturaCl.ListaAlbaranCl[0].Id;
            //db. LAlbaranCls.Linea
            var albaranCl =
                _context.LAlbaranClRepositorio.Get(
                    l =>
                    l.IdAlbaranCl == idAlbaran && l.IdLocal == idLocal && l.Linea == numLinea, null).Single();
            //db. FacturaClsUPD
            _context.FacturaClRepositorio.Update(facturaCl);
            // Invoice and first delivery note are marked updated without other changes, and the
            // line with the given number in that note is deleted.
            _context.AlbaranClRepositorio.Update(facturaCl.ListaAlbaranCl[0]);
            _context.LAlbaranClRepositorio.Delete(albaranCl);
            _context.Save();

            if (facturaCl.ListaAlbaranCl.Count > 0 && facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
                facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
            return facturaCl;
        }

        public bool BorrarFactura(int idFactura, int idLocal, string conexionBd = "")
        {
            // The exception is rethrown from the catch, so failures reach the caller as exceptions
            // and the method returns only true.
            try
            {
                Conexion(conexionBd);
                //db. FacturaCl
                var facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "ListaAlbaranCl, ListaAlbaranCl.ListaLAlbaranCl.Articulo").Single();
                //db. FacturaClsLE (Par Tipo de Calculo Base u Cuota)
                var tipo = Convert.ToInt32(TipoDocumentoLImportes.FacturasCl);
                facturaCl.ListaLImportes =
                    _context.LImportesRepositorio.Get(
                        l =>
                        l.IdDocumento == facturaCl.Id && l.IdLocalDocumento == facturaCl.IdLocal && l.TipoDocumento == tipo)
                            .ToList();

                //db. LAlbaranCls y LExitencias
                if (facturaCl.ListaAlbaranCl.Count > 0)
                {
                    // The delivery note's amount rows are loaded only when the invoice has a
                    // delivery note; only ListaAlbaranCl[0] is removed below.
                    facturaCl.ListaAlbaranCl[0].ListaLImportes = _context.LImportesRepositorio.Get(l => l.IdDocumento == facturaCl.ListaAlbaranCl[0].Id && l.IdLocalDocumento == facturaCl.ListaAlbaranCl[0].IdLocal && l.TipoDocumento == (int)TipoDocumentoLImportes.AlbaranesCl).ToList();
                    //db. LAlbaranCls
                    if (facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
                    {
                        //borrar de lote-docs
                        foreach (
                            var lAlbaranCl in facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.ToList())
                        {        //Localiza Lote
                            // For each line a copy made by ToList is iterated. Stock is restored
                            // as in BorrarArticulo before the line is deleted: to the linked lot
                            // when a lot-controlled line has a link, otherwise with lot 0 and
                            // local 0.
                            if (lAlbaranCl.Articulo.PuedeControlLotes)
                            {
                                var lotedocs = _context.LoteDocsRepositorio.ObtenerPorLAlbaranCl(lAlbaranCl.Id, lAlbaranCl.IdLocal);
                                if (lotedocs != null)
                                {
                                    _context.LoteDocsRepositorio.Delete(lotedocs);
                                    //Actualiza Disponibles en lotes
                                    if (lAlbaranCl.Articulo.SiEsDeStock)
                                        _context.LExistenciaRepositorio.ActualizarDisponible(lAlbaranCl.IdArticulo,
                                                                                         lAlbaranCl.Cantidad,
                                                                                         lotedocs.IdLote,
                                                                                         lotedocs.IdLocalLote,
                                                                                         facturaCl.IdLocalOrigen);
                                }
                                else
                                {
                                    //Actualiza disponibles de articulo
                                    if (lAlbaranCl.Articulo.SiEsDeStock)
                                        _context.LExistenciaRepositorio.ActualizarDisponible(lAlbaranCl.IdArticulo,
                                                                                         lAlbaranCl.Cantidad, 0, 0,
                                                                                         facturaCl.IdLocalOrigen);
                                }
                            }
                            else
                            {
                                //Actualiza disponibles de articulo
                                if (lAlbaranCl.Articulo.SiEsDeStock)
                                    _context.LExistenciaRepositorio.ActualizarDisponible(lAlbaranCl.IdArticulo,
                                                                         lAlbaranCl.Cantidad, 0, 0,
                                                                         facturaCl.IdLocalOrigen);
                            }
                            _context.LAlbaranClRepositorio.Delete(lAlbaranCl);
                        }
                    }
                    // db. AlbaranCl ListaLImportes LE
                    if (facturaCl.ListaAlbaranCl[0].ListaLImportes.Count > 0)
                    {
                        foreach (
                                var lalbaranclimporte in
                                    facturaCl.ListaAlbaranCl[0].ListaLImportes.ToList())
                        {
                            _context.LImportesRepositorio.Delete(lalbaranclimporte);
                        }
                    }
                    // The note is deleted after its lines and its amount rows.
                    _context.AlbaranClRepositorio.Delete(facturaCl.ListaAlbaranCl[0]);
                }

                // db. FacturasClsLE
                if (facturaCl.ListaLImportes.Count > 0)
                {
                    // The invoice's amount rows are deleted after the delivery note, and the
                    // invoice itself follows.
                    foreach (var limporte in facturaCl.ListaLImportes.ToList())
                    {
                        _context.LImportesRepositorio.Delete(limporte);
                    }
                }

                // db. FacturasCls
                _context.FacturaClRepositorio.Delete(facturaCl);

                // One Save at the end commits every deletion and stock change together.
                _context.Save();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //db. ImpresoraComanda
        public int ImprimirComanda(int idFactura, int idLocal, string impresora, string conexionBd = "")
        {
            // Sum of the quantities printed, rounded per line to int; 0 when nothing is pending.
            var totalImpresas = 0;
            Conexion(conexionBd);
            //db. FacturaCl
            var facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "Vendedor, Obra, ListaAlbaranCl, ListaAlbaranCl.ListaLAlbaranCl.Articulo").
                Single();
            // With no delivery note, or no line whose CantidadAImprimir is above 0, nothing is
            // printed and 0 is returned.
            if (facturaCl.ListaAlbaranCl.Count > 0)
            {
                if (facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Any(l => l.CantidadAImprimir > 0))
                {
                    //db. ComandaEnviarAImpresora
                    var creaTicket = new CreaTicket(impresora);
                    // The header reads the table name from Obra and the employee from Vendedor,
                    // both included in the load above.
                    creaTicket.TextoExtremos("Mesa " + facturaCl.Obra.Nombre, "Empleado " + facturaCl.Vendedor.Nombre);
                    creaTicket.TextoCentro("Comanda");
                    // A null Fecha prints as the default DateTime through GetValueOrDefault.
                    creaTicket.TextoExtremos("Fecha " + facturaCl.Fecha.GetValueOrDefault().ToShortDateString(), "Hora:" + facturaCl.Fecha.GetValueOrDefault().ToShortTimeString());
                    creaTicket.EncabezadoComanda();
                    creaTicket.LineasGuion();

                    if (facturaCl.ListaAlbaranCl.Count > 0)
                    {
                        // Lines print in Linea order.
                        var listaAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
                        foreach (var lAlbaranCl in listaAlbaranCl)
                        {
                            if (lAlbaranCl.CantidadAImprimir > 0)
                            {
                                // Convert.ToInt32 on a decimal rounds to the nearest integer, with
                                // halves going to the even number, so 2.5 prints and counts as 2.
                                creaTicket.AgregaArticuloYCantidad(lAlbaranCl.Articulo.DescripcionVisualizacion, Convert.ToInt32(lAlbaranCl.CantidadAImprimir), lAlbaranCl.Concepto);
                                totalImpresas += Convert.ToInt32(lAlbaranCl.CantidadAImprimir);
                                // Adds the pending quantity to the printed quantity: 2 printed
                                // plus 3 pending gives 5.
                                lAlbaranCl.CantidadImpresa = lAlbaranCl.CantidadImpresa + lAlbaranCl.CantidadAImprimir;

                                //db. ActualizarCantidadImpresaLAlbaranCl
                                _context.LAlbaranClRepositorio.Update(lAlbaranCl);
                                // Each printed line is saved on its own, inside the loop.
                                _context.Save();
                            }
                        }
                    }
                    creaTicket.LineasAsterisco();
                    creaTicket.LineasIgual();

                    // Five blank lines are fed before the cut.
                    creaTicket.LineasBlanco(5);
                    creaTicket.CortaTicket();
                }
            }
            return totalImpresas;
        }

        public void CerrarComanda(int idFactura, int idLocal, string conexionBd = "")
        {
            // Unlike ImprimirComanda, nothing is sent to a printer; pending quantities are only
            // recorded as printed.
            Conexion(conexionBd);
            //db. FacturaCl
            var facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocal, null,
                                                              "Vendedor, Obra, ListaAlbaranCl, ListaAlbaranCl.ListaLAlbaranCl.Articulo")
                                                              .Single();
            // The closed flag is saved first, before the printed quantities are touched.
            facturaCl.SiEstaCerrado = true;
            _context.FacturaClRepositorio.Update(facturaCl);
            _context.Save();

            // Each line with CantidadAImprimir above 0 gets it added to CantidadImpresa and is
            // saved on its own.
            if (facturaCl.ListaAlbaranCl.Count > 0)
            {
                if (facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Any(l => l.CantidadAImprimir > 0))
                {
                    if (facturaCl.ListaAlbaranCl.Count > 0)
                    {
                        var listaAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
                        foreach (var lAlbaranCl in listaAlbaranCl)
                        {
                            if (lAlbaranCl.CantidadAImprimir > 0)
                            {
                                lAlbaranCl.CantidadImpresa = lAlbaranCl.CantidadImpresa + lAlbaranCl.CantidadAImprimir;
                                //db. ActualizarCantidadImpresaLAlbaranCl
                                _context.LAlbaranClRepositorio.Update(lAlbaranCl);
                                _context.Save();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps an already loaded invoice to the order DTO. The table is the invoice's Obra, and
        /// the lines come from the first delivery note in Linea order.
        /// </summary>
        private FacturaComandasDto ObtenerComanda(FacturaCl facturaCl)
        {
            var comanda = new FacturaComandasDto();

            comanda.Articulos = new List<LineaComandaDto>();
            comanda.Id = facturaCl.Id;
            comanda.IdLocal = facturaCl.IdLocal;
            // IdMesa and IdLocalMesa come from the invoice's Obra pair.
            comanda.IdMesa = facturaCl.IdObra;
            comanda.IdLocalMesa = facturaCl.IdLocalObra;
            comanda.Total = facturaCl.Importe;
            if (facturaCl.ListaAlbaranCl.Count > 0 && facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.Count > 0)
            {
                var listaAlbaranCl = facturaCl.ListaAlbaranCl[0].ListaLAlbaranCl.OrderBy(l => l.Linea).ToList();
                foreach (var lAlbaranCl in listaAlbaranCl)
                {
                    var linea = new LineaComandaDto();
                    linea.IdLinea = lAlbaranCl.Id;
                    linea.IdLocalLinea = lAlbaranCl.IdLocal;
                    // Only an empty Concepto falls back to the article's Modelo; a null Concepto
                    // is copied as null.
                    linea.Nombre = lAlbaranCl.Concepto == "" ? lAlbaranCl.Articulo.Modelo : lAlbaranCl.Concepto;
                    linea.Cantidad = lAlbaranCl.Cantidad;
                    linea.Precio = lAlbaranCl.Precio;
                    linea.Total = lAlbaranCl.Importe;
                    linea.CantidadImpresa = lAlbaranCl.CantidadImpresa;
                    // Only lot-controlled articles look up a lot. Lines without one get an empty
                    // lot number and ids 0.
                    if (lAlbaranCl.Articulo.PuedeControlLotes)
                    {
                        var lote = ObtenerLote(lAlbaranCl.Id, lAlbaranCl.IdLocal);
                        linea.Lote = lote != null ? lote.NumLote : "";
                        linea.idLote = lote != null ? lote.Id : 0;
                        linea.idLocalLote = lote != null ? lote.IdLocal : 0;
                    }
                    else
                    {
                        linea.Lote = "";
                        linea.idLote = 0;
                        linea.idLocalLote = 0;
                    }
                    comanda.Articulos.Add(linea);
                }
                return comanda;
            }
            return comanda;
        }

        private Lote ObtenerLote(int idLinea, int idLocalLinea)
        {
            // The lot is found through the line's lot link. Without a link the result is null, and
            // the caller then fills empty values.
            var loteDoc = _context.LoteDocsRepositorio.ObtenerPorLAlbaranCl(idLinea, idLocalLinea);
            if (loteDoc == null) return null;
            var lote = _context.LoteRepositorio.GetByIdLocal(loteDoc.IdLote, loteDoc.IdLocalLote);
            // Hands the link back on the lot object together with the lot.
            lote.LoteDocs = loteDoc;
            return lote;
        }

        public FacturaComandasDto ObtenerComanda(int idFactura, int idLocalFactura, string conexionBd = "")
        {
            Conexion(conexionBd);
            // Returns null when no invoice matches, instead of an empty DTO.
            var facturaCl = _context.FacturaClRepositorio.Obtener(idFactura, idLocalFactura);
            return facturaCl == null ? null : ObtenerComanda(facturaCl);
        }

        public FacturaComandasDto PedirArticulo(int idFactura, int idLocalFactura, int idMesa, int idLocalMesa,
                                                int idArticulo, int idVendedor, int idTarifa, int idLocalTarifa, int idEmpresa,
                                                decimal cantidad, int idLote, int idLocalLote, string conexionBd = "")
        {
            FacturaCl facturaCl;
            // An id of 0 starts a new order. idLocalFactura is then ignored, and idVendedor both
            // picks the waiter and tags the lot link.
            if (idFactura == 0) // es comanda nueva
            {
                // NuevaFacturaDirecta builds the unsaved invoice for the table and waiter, and
                // CrearFactura stores it with its first line. Each applies conexionBd on its own.
                facturaCl = CrearFactura(
                    NuevaFacturaDirecta(idVendedor, idMesa, idLocalMesa, conexionBd), idArticulo, idVendedor,
                    idTarifa, idLocalTarifa, idEmpresa, cantidad, idLote, idLocalLote, conexionBd);
            }
            else
            {
                // Existing order: AnadirArticulo loads the invoice by id and local pair and adds
                // or updates the line.
                facturaCl = AnadirArticulo(idFactura, idLocalFactura, idArticulo, idVendedor,
                                           idTarifa, idLocalTarifa, idEmpresa, cantidad, idLote, idLocalLote, conexionBd);
            }

            // Both branches return an invoice here, so the private mapping gets a non-null value.
            return ObtenerComanda(facturaCl);
        }

        public FacturaComandasDto BorrarArticulo(int idFactura, int idLocalFactura, int idLinea, int idLocalLinea, string conexionBd = "")
        {
            // Same steps as the other BorrarArticulo overload, but the line is found by its own Id
            // and IdLocal, and its Linea is taken from it.
            Conexion(conexionBd);
            //db. FacturaCl
            var facturaCl = _context.FacturaClRepositorio.Get(f => f.Id == idFactura && f.IdLocal == idLocalFactura, null,
                                                              "ListaAlbaranCl, ListaAlbaranCl.ListaLAlbaranCl.Articulo").Single();

            //db. FacturaCl LE (Par Tipo de Calculo Base u Cuota)
            var tipo = Convert.ToInt32(TipoDocumentoLImportes.FacturasCl);
            // Amount rows are loaded before DelLinea so they can be adjusted and written back
            // after the line is deleted.
            facturaCl.ListaLImportes =
                _context.LImportesRepositorio.Get(
                    l =>
                    l.IdDocumento == facturaCl.Id && l.IdLocalDocumento == facturaCl.IdLocal && l.TipoDocumento == tipo).ToList();
            facturaCl.ListaAlbaranCl[0].ListaLImportes = _context.LImportesRepositorio.Get(l => l.IdDocumento == facturaCl.ListaAlbaranCl[0].Id && l.IdLocalDocumento == facturaCl.ListaAlbaranCl[0].IdLocal && l.TipoDocumento == (int)TipoDocumentoLImportes.AlbaranesCl).ToList();

            //db. ColorDoc.ColorLinea Id.Albaran
            var idAlbaran = facturaCl.ListaAlbaranCl[0].Id;

            //db. LAlbaranCls
            var albaranCl =
                _context.LAlbaranClRepositorio.Get(
                    l =>
                    l.Id == idLinea && l.IdLocal == idLocalLinea, null, "IvaTasa, Articulo")
                    .Single();

            // The line number found here bounds the search for following comment lines.
            var numLinea = albaranCl.Linea;

            // Stock is restored as in the other overload: to the linked lot when a lot-controlled
            // line has a link, otherwise with lot 0 and local 0, and only for stock articles.
            if (albaranCl.Articulo.PuedeControlLotes)
            {
                //db. ObtenemosLoteDeLAlbaranCli
                var loteDoc = _context.LoteDocsRepositorio.ObtenerPorLAlbaranCl(albaranCl.Id, albaranCl.IdLocal);

                if (loteDoc != null)
                {
                    _context.LoteDocsRepositorio.Delete(loteDoc);
                    //db. LExistenciaUPD (Par IdLote=0;IdLocalLote=0)
                    if (albaranCl.Articulo.SiEsDeStock)
                        _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                         albaranCl.Cantidad, loteDoc.IdLote, loteDoc.IdLocalLote, facturaCl.IdLocalOrigen);
                }
                else
                {
                    //db. LExistenciaUPD (Par IdLote=0;IdLocalLote=0)
                    if (albaranCl.Articulo.SiEsDeStock)
                        _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                         albaranCl.Cantidad, 0, 0, facturaCl.IdLocalOrigen);
                }
            }
            else
            {
                //db. LExistenciaUPD (Par IdLote=0;IdLocalLote=0)
                if (albaranCl.Articulo.SiEsDeStock)
                    _context.LExistenciaRepositorio.ActualizarDisponible(albaranCl.IdArticulo,
                                                                     albaranCl.Cantidad, 0, 0, facturaCl.IdLocalOrigen);

            }

            //db. FacturaCl DelLinea
            albaranCl = facturaCl.DelLinea(albaranCl);

            //eliminar comentarios asociados
            //db. LAlbaranCls COMENTARIOS ASOCIADOS
            // Buscamos Lineas de comentarios en caso de existir y los borramos.(- Tienen Mimsso SiEsCodigoBarras)
            var borrarListaAlbaranCl =
                _context.LAlbaranClRepositorio.Get(
                    l => l.IdAlbaranCl == idAlbaran && l.IdLocal == idLocalLinea && l.Linea > numLinea, null).OrderBy(l => l.Linea).ToList();
            // Following lines are deleted until the first one whose EsLineaComentario is "N". Here
            // they are matched by idLocalLinea rather than the invoice's local.
            if (borrarListaAlbaranCl.Count > 0)
            {
                foreach (var lineaComentario in borrarListaAlbaranCl)
                {
                    if (lineaComentario.Linea > numLinea)
                    {
                        if (lineaComentario.EsLineaComentario == "N")
                        {
                            break;
                        }
                        _context.LAlbaranClRepositorio.Delete(lineaComentario);
                    }
                }
            }

            //db. FacturaCl UPD
            _context.FacturaClRepositorio.Update(facturaCl);
            // Marks invoice and note updated and deletes the line DelLinea returned, then the
            // first Save commits them with the stock and lot changes.
            _context.AlbaranClRepositorio.Update(facturaCl.ListaAlbaranCl[0]);
            _context.LAlbaranClRepositorio.Delete(albaranCl);
            _context.Save();

            //db. LImportesDelTotales Importe (Tipo de Calculo (Base o Cuota)) de FacturaCl y Albaran En
            AddLImportes(facturaCl.ListaLImportes);
            // The adjusted amount rows are inserted or updated, then committed by the second Save.
            AddLImportes(facturaCl.ListaAlbaranCl[0].ListaLImportes);
            _context.Save();

            // The order is re-read through the public ObtenerComanda rather than mapped from the
            // objects in memory, so the DTO reflects what was saved.
            return ObtenerComanda(idFactura, idLocalFactura, conexionBd);
        }
    }
}
