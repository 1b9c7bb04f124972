/*
 * Drives FacturaClService through whole table orders against a seeded database. Each fact checks
 * both the returned objects and the rows left in FACTURACL, ALBARANCL, LALBARANCL, LIMPORTES,
 * LOTE_DOCS and LEXISTENCIA. Datos seeds a fresh database whose row ids the constants name, and
 * Pedido builds a six-line order that the delete facts then take apart. Small helpers read single
 * values back with SQL. Many steps build a new service on a new unit of work, so their results
 * must come from stored rows. The printing fact also drives the CUPS command-line tools against a
 * local TCP listener and removes the queue it adds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>Table orders (FacturaClService), tables (ObraService) and rooms (SalonService).</summary>
    public class ComandasTests
    {
        // Ids of the rows Datos puts in a fresh database.
        private const int Ana = 1, Mesa1 = 1, Mesa2 = 2, Paella = 1, Vino = 2, Cafe = 3, LoteVino = 1;

        /// <summary>
        /// VAT 21 % (after an older 10 %) and 10 %; a waiter; two tables; Paella (21 %, stock, cost
        /// 4.25, rate 1 at 11), Vino (10 %, stock by lots, lot L-001) and Cafe (10 %, no stock).
        /// </summary>
        private static BaseDatos Datos()
        {
            var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO IVA (IVA_NOMBRE) VALUES ('General')");
            bd.Ejecutar("INSERT INTO IVA (IVA_NOMBRE) VALUES ('Reducido')");
            // IVA 1 gets a 10 % rate before a 21 % one, and its lines are expected to charge 21 %,
            // the later row. IVA 2 has only 10 %.
            foreach (var (iva, tasa) in new[] { (1, 10.0), (1, 21.0), (2, 10.0) })
                bd.Ejecutar("INSERT INTO IVATASA (IVT_IDIVA, IVT_TASAIVA) VALUES (@p0, @p1)", iva, tasa);
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_NOMBRE) VALUES ('Ana')");
            bd.Ejecutar("INSERT INTO OBRA (OBR_NOMBRE) VALUES ('Mesa 1')");
            bd.Ejecutar("INSERT INTO OBRA (OBR_NOMBRE) VALUES ('Mesa 2')");
            // Paella's list price of 12.5 is never expected: the tariff row below (tariff 1, local
            // 1, LTF_IDEMPRESA 0, price 11) is what its lines charge when those values are passed.
            bd.Ejecutar("INSERT INTO ARTICULO (ART_MODELO, ART_DESCRIPCION, ART_PVP, ART_IDIVA, ART_ESDESTOCK, ART_UPC) VALUES ('Paella', 'Paella valenciana', 12.5, 1, 'S', 4.25)");
            bd.Ejecutar("INSERT INTO ARTICULO (ART_MODELO, ART_PVP, ART_IDIVA, ART_ESDESTOCK, ART_CONTROLLOTES) VALUES ('Vino', 3, 2, 'S', 'S')");
            bd.Ejecutar("INSERT INTO ARTICULO (ART_MODELO, ART_PVP, ART_IDIVA) VALUES ('Cafe', 1.2, 2)");
            bd.Ejecutar("INSERT INTO LOTE (LOT_IDARTICULO, LOT_NUMLOTE) VALUES (2, 'L-001')");
            bd.Ejecutar("INSERT INTO LTARIFA (LTF_IDTARIFA, LTF_IDLOCAL, LTF_IDARTICULO, LTF_IDEMPRESA, LTF_PVP) VALUES (1, 1, 1, 0, 11)");
            // Paella has 10 available without a lot, which Stock reads as lot 0. The wine's 5 sit
            // on lot 1 of local 1, and Cafe has no stock row at all.
            bd.Ejecutar("INSERT INTO LEXISTENCIA (LEX_IDARTICULO, LEX_IDLOCAL, LEX_DISPONIBLE) VALUES (1, 1, 10)");
            bd.Ejecutar("INSERT INTO LEXISTENCIA (LEX_IDARTICULO, LEX_IDLOCAL, LEX_IDLOTE, LEX_IDLOCALLOTE, LEX_DISPONIBLE) VALUES (2, 1, 1, 1, 5)");
            return bd;
        }

        private static decimal Numero(BaseDatos bd, string sql, params object[] valores) => Convert.ToDecimal(bd.Valor(sql, valores));

        /// <summary>
        /// Sums every row for the article and lot, so several stock rows for one pair still give
        /// one figure. Lot 0 means stock held without a lot.
        /// </summary>
        private static decimal Stock(BaseDatos bd, int articulo, int lote = 0) =>
            Numero(bd, "SELECT SUM(LEX_DISPONIBLE) FROM LEXISTENCIA WHERE LEX_IDARTICULO = @p0 AND LEX_IDLOTE = @p1", articulo, lote);

        /// <summary>Base and VAT of the document's row at the rate, as "base/cuota", and how many rows the document has.</summary>
        private static string Iva(BaseDatos bd, int tipo, int id, double tasa) =>
            Numero(bd, "SELECT LIM_BASE FROM LIMPORTES WHERE LIM_TIPODOCUMENTO = @p0 AND LIM_IDDOCUMENTO = @p1 AND LIM_TASAIVA = @p2", tipo, id, tasa).ToString("0.00")
            + "/" + Numero(bd, "SELECT LIM_CUOTA FROM LIMPORTES WHERE LIM_TIPODOCUMENTO = @p0 AND LIM_IDDOCUMENTO = @p1 AND LIM_TASAIVA = @p2", tipo, id, tasa).ToString("0.00")
            + " of " + bd.Valor("SELECT COUNT(*) FROM LIMPORTES WHERE LIM_TIPODOCUMENTO = @p0 AND LIM_IDDOCUMENTO = @p1", tipo, id);

        /// <summary>
        /// The delivery note row linked to the invoice. Each order in these facts has one.
        /// </summary>
        private static int Albaran(BaseDatos bd, int idFactura) => Convert.ToInt32(bd.Valor("SELECT ACL_ID FROM ALBARANCL WHERE ACL_IDFACTURACL = @p0", idFactura));

        [Fact]
        public void NuevaFacturaDirectaAbreSinGuardarConVendedorYMesaConocidos()
        {
            using var bd = Datos();
            var servicio = new FacturaClService(bd.Nueva());

            // With no arguments the invoice is built in memory only: id 0, open ('N'), local 1,
            // and one delivery note ready for lines.
            var vacia = servicio.NuevaFacturaDirecta();
            Assert.Equal((0, "N", 1, 1), (vacia.Id, vacia.EstaCerrado, vacia.IdLocalOrigen, vacia.ListaAlbaranCl.Count));
            Assert.Null(vacia.Vendedor);

            // Given a connection string, the waiter and table are read from that database, and
            // their names must come back filled in.
            var factura = servicio.NuevaFacturaDirecta(Ana, Mesa2, 1, bd.Cadena);
            Assert.Equal(("Ana", Ana, "Mesa 2", Mesa2, 1), (factura.Vendedor.Nombre, factura.IdVendedor, factura.Obra.Nombre, factura.IdObra, factura.IdLocalObra));
            Assert.Equal(Mesa2, factura.ListaAlbaranCl[0].IdObra);

            // Unknown waiter and table ids are zeroed, not kept. The COUNT confirms that none of
            // these calls wrote an invoice.
            var desconocidos = servicio.NuevaFacturaDirecta(99, 99, 1);
            Assert.Equal((0, 0), (desconocidos.IdVendedor, desconocidos.IdObra));
            Assert.Null(desconocidos.Obra);
            Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM FACTURACL")));
        }

        [Fact]
        public void CrearFacturaGuardaFacturaAlbaranLineaImportesStockYLote()
        {
            using var bd = Datos();
            var servicio = new FacturaClService(bd.Nueva());

            // Two Paellas at the tariff price of 11 give a base of 22; 21 % of that is 4.62, so
            // the total is 26.62. These figures are written alike to the invoice and to its
            // delivery note.
            var factura = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 2m, 0, 0);
            var linea = factura.ListaAlbaranCl[0].ListaLAlbaranCl.Single();
            var albaran = Albaran(bd, factura.Id);
            Assert.True(factura.Id > 0 && albaran > 0 && linea.Id > 0);
            Assert.Equal((1, albaran, 11m, 22m, 21m), (linea.Linea, linea.IdAlbaranCl, linea.Precio, linea.Importe, linea.TasaIva));
            Assert.Equal(4.25m, Numero(bd, "SELECT LAC_UPC FROM LALBARANCL WHERE LAC_ID = @p0", linea.Id));
            Assert.Equal((22m, 4.62m, 26.62m), (Numero(bd, "SELECT FCL_TOTALBASE FROM FACTURACL"), Numero(bd, "SELECT FCL_TOTALCUOTA FROM FACTURACL"), Numero(bd, "SELECT FCL_IMPORTE FROM FACTURACL")));
            Assert.Equal(26.62m, Numero(bd, "SELECT ACL_IMPORTE FROM ALBARANCL"));
            Assert.Equal((Ana, Mesa1), (Convert.ToInt32(bd.Valor("SELECT FCL_IDVENDEDOR FROM FACTURACL")), Convert.ToInt32(bd.Valor("SELECT ACL_IDOBRA FROM ALBARANCL"))));
            // Type 1 is the invoice's VAT summary and type 2 the delivery note's. Each has one row
            // for the single rate used.
            Assert.Equal("22,00/4,62 of 1", Iva(bd, 1, factura.Id, 21));
            Assert.Equal("22,00/4,62 of 1", Iva(bd, 2, albaran, 21));
            // Stock without a lot drops from 10 by the 2 sold.
            Assert.Equal(8m, Stock(bd, Paella));

            // Without a rate the article's price is used; a lot gets its link and its own stock.
            var conLote = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa2, 1), Vino, Ana, 0, 0, 0, 1m, LoteVino, 1);
            var lineaVino = conLote.ListaAlbaranCl[0].ListaLAlbaranCl.Single();
            Assert.Equal((3m, 3m), (lineaVino.Precio, lineaVino.Importe));
            // Vino's 10 % on 3 is 0.30, filed under the 10 % rate.
            Assert.Equal("3,00/0,30 of 1", Iva(bd, 1, conLote.Id, 10));
            // The lot link is a LOTE_DOCS row of type 'S' for the line, carrying the quantity
            // sold, and the lot's own stock falls from 5 to 4.
            Assert.Equal(1m, Numero(bd, "SELECT LOD_CANTIDAD FROM LOTE_DOCS WHERE LOD_IDLDOCUMENTO = @p0 AND LOD_IDLOTE = @p1 AND LOD_TIPODOCUMENTO = 'S'", lineaVino.Id, LoteVino));
            Assert.Equal(4m, Stock(bd, Vino, LoteVino));
        }

        [Fact]
        public void AnadirArticuloYComentarioNumeranLineasYActualizanTotales()
        {
            using var bd = Datos();
            // The invoice object is built by one service and saved by a second one on its own unit
            // of work.
            var factura = new FacturaClService(bd.Nueva()).CrearFactura(new FacturaClService(bd.Nueva()).NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 1m, 0, 0);

            // A new unit of work, as for a later request: the stored rows are read back.
            var servicio = new FacturaClService(bd.Nueva());
            servicio.AnadirComentario(factura.Id, factura.IdLocal, Paella, "sin sal", Ana);
            servicio.AnadirArticulo(factura.Id, factura.IdLocal, Cafe, Ana, 0, 0, 0, 2m, 0, 0);
            var resultado = servicio.AnadirArticulo(factura.Id, factura.IdLocal, Paella, Ana, 1, 1, 5, 1m, 0, 0);

            var lineas = resultado.ListaAlbaranCl[0].ListaLAlbaranCl;
            Assert.Equal(new[] { "1N", "2S", "3N", "4N" }, lineas.Select(l => l.Linea + l.EsLineaComentario));
            Assert.Equal(new[] { "", "sin sal", "", "" }, lineas.Select(l => l.Concepto));
            Assert.Equal(new[] { 1, 1, 1, 1 }, lineas.Select(l => l.IdVendedor));
            // The base is 11 + 2.40 + 11 = 24.40. The VAT is 21 % of 22 = 4.62 plus 10 % of 2.40 =
            // 0.24, which makes 4.86, for a total of 29.26. The comment line adds nothing.
            Assert.Equal((24.4m, 4.86m, 29.26m), (resultado.TotalBase, resultado.TotalCuota, resultado.Importe));
            Assert.Equal(29.26m, Numero(bd, "SELECT FCL_IMPORTE FROM FACTURACL"));
            var albaran = Albaran(bd, factura.Id);
            Assert.Equal(29.26m, Numero(bd, "SELECT ACL_IMPORTE FROM ALBARANCL"));
            // There is one summary row per rate, kept in step on both the invoice and the delivery
            // note.
            Assert.Equal(("22,00/4,62 of 2", "2,40/0,24 of 2"), (Iva(bd, 1, factura.Id, 21), Iva(bd, 1, factura.Id, 10)));
            Assert.Equal(("22,00/4,62 of 2", "2,40/0,24 of 2"), (Iva(bd, 2, albaran, 21), Iva(bd, 2, albaran, 10)));
            Assert.Equal(4.25m, Numero(bd, "SELECT LAC_UPC FROM LALBARANCL WHERE LAC_LINEA = 4"));
            // Paella's stock falls by both units, from 10 to 8. The coffee, not a stock article,
            // gets no stock row.
            Assert.Equal(8m, Stock(bd, Paella));
            Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM LEXISTENCIA WHERE LEX_IDARTICULO = @p0", Cafe)));
        }

        [Fact]
        public void LaTarifaDeLaEmpresaPrevaleceSobreLaGenerica()
        {
            using var bd = Datos();
            // A second tariff row for the same tariff, local and article, with LTF_IDEMPRESA 5 at
            // price 10. The 5 passed in the calls picks it over the row with 0, both for a new
            // invoice and for an added line.
            bd.Ejecutar("INSERT INTO LTARIFA (LTF_IDTARIFA, LTF_IDLOCAL, LTF_IDARTICULO, LTF_IDEMPRESA, LTF_PVP) VALUES (1, 1, 1, 5, 10)");
            var servicio = new FacturaClService(bd.Nueva());
            var factura = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 1m, 0, 0);
            factura = servicio.AnadirArticulo(factura.Id, factura.IdLocal, Paella, Ana, 1, 1, 5, 1m, 0, 0);
            Assert.Equal(new[] { 10m, 10m }, factura.ListaAlbaranCl[0].ListaLAlbaranCl.Select(l => l.Precio));
        }

        /// <summary>Paella with two comments, Vino of the lot with a comment, Cafe: lines 1 to 6.</summary>
        private static (int Id, int IdLocal) Pedido(BaseDatos bd)
        {
            var servicio = new FacturaClService(bd.Nueva());
            // Line ids follow creation order in a fresh database: 1 Paella, 2 and 3 its comments,
            // 4 Vino, 5 its comment, 6 Cafe. The delete facts rely on these ids.
            var factura = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 1m, 0, 0);
            servicio.AnadirComentario(factura.Id, factura.IdLocal, Paella, "sin sal", Ana);
            servicio.AnadirComentario(factura.Id, factura.IdLocal, Paella, "poco hecha", Ana);
            servicio.AnadirArticulo(factura.Id, factura.IdLocal, Vino, Ana, 0, 0, 0, 1m, LoteVino, 1);
            servicio.AnadirComentario(factura.Id, factura.IdLocal, Vino, "frio", Ana);
            servicio.AnadirArticulo(factura.Id, factura.IdLocal, Cafe, Ana, 0, 0, 0, 1m, 0, 0);
            return (factura.Id, factura.IdLocal);
        }

        [Fact]
        public void BorrarArticuloYComentarioDevuelvenTotalesStockYLote()
        {
            using var bd = Datos();
            var (id, idLocal) = Pedido(bd);
            var albaran = Albaran(bd, id);
            Assert.Equal((9m, 4m), (Stock(bd, Paella), Stock(bd, Vino, LoteVino)));

            // The third argument is the line id. Deleting Paella takes its two comments with it,
            // and the remaining lines keep their numbers 4, 5 and 6 rather than being renumbered.
            var factura = new FacturaClService(bd.Nueva()).BorrarArticulo(id, idLocal, 1);
            Assert.Equal(new[] { 4, 5, 6 }, factura.ListaAlbaranCl[0].ListaLAlbaranCl.Select(l => l.Linea));
            // Vino at 3 and Cafe at 1.20 are left: base 4.20, VAT 0.42, total 4.62.
            Assert.Equal((4.2m, 0.42m, 4.62m), (factura.TotalBase, factura.TotalCuota, factura.Importe));
            Assert.Equal(10m, Stock(bd, Paella));
            // The 21 % summary rows are kept with zero amounts, so each document still has two.
            Assert.Equal(("0,00/0,00 of 2", "0,00/0,00 of 2"), (Iva(bd, 1, id, 21), Iva(bd, 2, albaran, 21)));

            // Line id 5 is the wine's comment. Deleting it leaves the totals unchanged.
            new FacturaClService(bd.Nueva()).BorrarComentario(id, idLocal, 5);
            Assert.Equal("4,6", string.Join(",", new FacturaClService(bd.Nueva()).Obtener(id, idLocal).ListaAlbaranCl[0].ListaLAlbaranCl.Select(l => l.Linea)));
            Assert.Equal(4.62m, Numero(bd, "SELECT FCL_IMPORTE FROM FACTURACL"));

            var idVino = Convert.ToInt32(bd.Valor("SELECT LAC_ID FROM LALBARANCL WHERE LAC_LINEA = 4"));
            // The overload that also takes a local returns the order as a comanda view. Only Cafe
            // is left (1.20 plus 10 % = 1.32), the wine's unit goes back to its lot (4 to 5), and
            // its LOTE_DOCS row is removed.
            var comanda = new FacturaClService(bd.Nueva()).BorrarArticulo(id, idLocal, idVino, idLocal);
            Assert.Equal(("Cafe", 1.32m), (comanda.Articulos.Single().Nombre, comanda.Total));
            Assert.Equal(5m, Stock(bd, Vino, LoteVino));
            Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM LOTE_DOCS")));
            Assert.Equal(("1,20/0,12 of 2", "1,20/0,12 of 2"), (Iva(bd, 1, id, 10), Iva(bd, 2, albaran, 10)));
            Assert.Equal(1.32m, Numero(bd, "SELECT ACL_IMPORTE FROM ALBARANCL"));
        }

        [Fact]
        public void BorrarFacturaQuitaCadaFilaYDevuelveElStock()
        {
            using var bd = Datos();
            var (id, idLocal) = Pedido(bd);
            new FacturaClService(bd.Nueva()).CrearFactura(new FacturaClService(bd.Nueva()).NuevaFacturaDirecta(Ana, Mesa2, 1), Cafe, Ana, 0, 0, 0, 1m, 0, 0);

            Assert.True(new FacturaClService(bd.Nueva()).BorrarFactura(id, idLocal));

            // Only the second invoice's rows remain: its invoice, its delivery note, its one line,
            // and one VAT summary for each of its two documents.
            foreach (var (tabla, quedan) in new[] { ("FACTURACL", 1), ("ALBARANCL", 1), ("LALBARANCL", 1), ("LIMPORTES", 2), ("LOTE_DOCS", 0) })
                Assert.Equal((tabla, quedan), (tabla, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM " + tabla))));
            Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM FACTURACL WHERE FCL_ID = @p0", id)));
            // Both Paella's stock and the lot's stock return to the seeded 10 and 5.
            Assert.Equal((10m, 5m), (Stock(bd, Paella), Stock(bd, Vino, LoteVino)));
            // The comment under the wine (quantity 0) leaves no stock row without a lot.
            Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM LEXISTENCIA WHERE LEX_IDARTICULO = @p0 AND LEX_IDLOTE = 0", Vino)));
        }

        private static string Ejecutar(string programa, params string[] argumentos)
        {
            // Both streams are redirected so the tools' messages come back as text. ArgumentList
            // passes each argument as it is, with no quoting to build.
            var inicio = new ProcessStartInfo(programa) { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var argumento in argumentos)
                inicio.ArgumentList.Add(argumento);
            using var proceso = Process.Start(inicio);
            // Returns standard output followed by standard error. The lpstat job list is read from
            // this text.
            var salida = proceso.StandardOutput.ReadToEnd() + proceso.StandardError.ReadToEnd();
            proceso.WaitForExit();
            return salida;
        }

        [Fact]
        public async Task ImprimirComandaEnviaLoPendienteUnaVezYCerrarComandaNoDejaNada()
        {
            using var bd = Datos();
            var servicio = new FacturaClService(bd.Nueva());
            // The order has three lines: two Paellas, a comment and one coffee.
            var factura = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 2m, 0, 0);
            servicio.AnadirComentario(factura.Id, factura.IdLocal, Paella, "sin sal", Ana);
            servicio.AnadirArticulo(factura.Id, factura.IdLocal, Cafe, Ana, 0, 0, 0, 1m, 0, 0);

            // A CUPS queue of this test, sending to a port this test listens on, as a network ticket printer.
            var escucha = TcpListener.Create(0);
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // the queue's URI.
            escucha.Start();
            var cola = "garlato_" + Guid.NewGuid().ToString("N");
            // -E enables the queue and -m raw passes the job bytes through unchanged, so the
            // listener receives what the service produced.
            Ejecutar("lpadmin", "-p", cola, "-E", "-v", "socket://localhost:" + ((System.Net.IPEndPoint)escucha.LocalEndpoint).Port, "-m", "raw");
            try
            {
                // Started before printing so the job has a connection to reach. It accepts one
                // client and keeps every byte until the sender closes.
                var recibido = Task.Run(() =>
                {
                    using var cliente = escucha.AcceptTcpClient();
                    using var datos = new MemoryStream();
                    cliente.GetStream().CopyTo(datos);
                    return datos.ToArray();
                });
                Assert.Equal(3, new FacturaClService(bd.Nueva()).ImprimirComanda(factura.Id, factura.IdLocal, cola));
                // Bytes are decoded with code page 850. The wait is capped at a minute so that a
                // lost job fails the fact instead of hanging it.
                var ticket = Encoding.GetEncoding(850).GetString(await recibido.WaitAsync(TimeSpan.FromSeconds(60)));
                // The ticket must begin and end with these fixed control sequences. Between them,
                // the header pads "Mesa" plus the table name to 28 characters before the waiter.
                // Each article line shows the quantity right-aligned in four columns, then two
                // spaces, then the description, or the model when the article has none.
                Assert.StartsWith("\u001b@", ticket);
                Assert.Contains("Mesa Mesa 1".PadRight(28) + "Empleado Ana\n", ticket);
                Assert.Contains("\n   2  Paella valenciana\n   1  Cafe\n", ticket);
                Assert.DoesNotContain("sin sal", ticket);
                Assert.EndsWith("\u001dVB\0", ticket);

                // A second print finds nothing left and returns 0, and lpstat lists a single job
                // for the queue, so nothing was sent twice.
                Assert.Equal(0, new FacturaClService(bd.Nueva()).ImprimirComanda(factura.Id, factura.IdLocal, cola));
                Assert.Single(Ejecutar("lpstat", "-W", "all", "-o", cola).Split('\n', StringSplitOptions.RemoveEmptyEntries));

                servicio.AnadirArticulo(factura.Id, factura.IdLocal, Cafe, Ana, 0, 0, 0, 1m, 0, 0);
                // Closing after adding an unprinted coffee marks the invoice closed and sets every
                // line's printed quantity equal to its quantity. A print afterwards therefore
                // sends nothing.
                new FacturaClService(bd.Nueva()).CerrarComanda(factura.Id, factura.IdLocal);
                Assert.Equal("S", bd.Valor("SELECT FCL_ESTACERRADO FROM FACTURACL"));
                Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM LALBARANCL WHERE LAC_CANTIDADIMPRESA <> LAC_CANTIDAD")));
                Assert.Equal(0, new FacturaClService(bd.Nueva()).ImprimirComanda(factura.Id, factura.IdLocal, cola));

                // A queue that does not exist is an error, not a silent loss of the ticket.
                var otra = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa2, 1), Cafe, Ana, 0, 0, 0, 1m, 0, 0);
                Assert.Throws<InvalidOperationException>(() => servicio.ImprimirComanda(otra.Id, otra.IdLocal, cola + "_no"));
            }
            finally
            {
                // The queue is removed and the listener stopped even when an assertion fails.
                Ejecutar("lpadmin", "-x", cola);
                escucha.Stop();
            }
        }

        [Fact]
        public void PedirArticuloObtenerComandaYObtener()
        {
            using var bd = Datos();
            using var otra = new BaseDatos();
            // The service's unit of work is on another database: the order goes to the one given.
            var servicio = new FacturaClService(otra.Nueva());

            // Id 0 starts a new order on table 2 of local 1 with one Paella: 11 plus 21 % = 13.31.
            // It is stored in bd even though the service was built on the other database.
            var comanda = servicio.PedirArticulo(0, 0, Mesa2, 1, Paella, Ana, 1, 1, 5, 1m, 0, 0, bd.Cadena);
            Assert.Equal((Mesa2, 1, 13.31m), (comanda.IdMesa, comanda.IdLocalMesa, comanda.Total));
            Assert.Equal(Mesa2, Convert.ToInt32(bd.Valor("SELECT FCL_IDOBRA FROM FACTURACL")));
            // Passing the order's id and local appends two wines from lot 1 instead of starting
            // another order.
            comanda = servicio.PedirArticulo(comanda.Id, comanda.IdLocal, Mesa2, 1, Vino, Ana, 0, 0, 0, 2m, LoteVino, 1, bd.Cadena);
            servicio.AnadirComentario(comanda.Id, comanda.IdLocal, Vino, "frio", Ana, bd.Cadena);
            // The returned comanda was built before the comment was added, so it lists only the
            // two articles.
            Assert.Equal(new[] { "Paella", "Vino" }, comanda.Articulos.Select(a => a.Nombre));

            var leida = new FacturaClService(bd.Nueva()).ObtenerComanda(comanda.Id, comanda.IdLocal);
            // Read back, the comment is a line of its own with zero quantity and amounts. Nothing
            // has been printed yet, so every CantidadImpresa is 0.
            Assert.Equal(new[] { "Paella 1 11 11 0", "Vino 2 3 6 0", "frio 0 0 0 0" },
                leida.Articulos.Select(a => $"{a.Nombre} {a.Cantidad:0.##} {a.Precio:0.##} {a.Total:0.##} {a.CantidadImpresa:0.##}"));
            Assert.Equal(new[] { ("", 0, 0), ("L-001", LoteVino, 1), ("", 0, 0) }, leida.Articulos.Select(a => (a.Lote, a.idLote, a.idLocalLote)));
            // 13.31 for Paella plus 2 × 3 = 6 with 10 % VAT (6.60) gives 19.91.
            Assert.Equal(19.91m, leida.Total);

            // Lines come back by their number whatever order the rows are read in.
            bd.Ejecutar("UPDATE LALBARANCL SET LAC_LINEA = 4 - LAC_LINEA");
            var factura = new FacturaClService(bd.Nueva()).Obtener(comanda.Id, comanda.IdLocal);
            Assert.Equal(new[] { "1frio", "2Vino", "3Paella" }, factura.ListaAlbaranCl[0].ListaLAlbaranCl.Select(l => l.Linea + (l.Concepto == "" ? l.Articulo.Modelo : l.Concepto)));
            Assert.Equal(("Ana", "Mesa 2"), (factura.Vendedor.Nombre, factura.Obra.Nombre));
            Assert.Null(new FacturaClService(bd.Nueva()).Obtener(99, 1));
            Assert.Null(new FacturaClService(bd.Nueva()).ObtenerComanda(99, 1));
            Assert.Equal(comanda.Id, new FacturaClService(bd.Nueva()).ObtenerTodos().Single().Id);
        }

        [Fact]
        public void BusquedaRapidaDeFacturasSigueLaConvencion()
        {
            using var bd = Datos();
            var servicio = new FacturaClService(bd.Nueva());
            var primera = servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 1m, 0, 0);
            servicio.CrearFactura(servicio.NuevaFacturaDirecta(Ana, Mesa2, 1), Cafe, Ana, 0, 0, 0, 1m, 0, 0);
            // Serie T and numero id + 100 give the search columns values that differ from the id.
            bd.Ejecutar("UPDATE FACTURACL SET FCL_SERIE = 'T', FCL_NUMERO = FCL_ID + 100");

            servicio = new FacturaClService(bd.Nueva());
            Assert.Equal(2, servicio.BusquedaRapida("%").Count);
            // A dot followed by a number searches by id. The row carries the table's name and the
            // totals 11, 2.31 and 13.31.
            var fila = servicio.BusquedaRapida("." + primera.Id).Single();
            Assert.Equal((primera.Id, 1, "T", primera.Id + 100, "Mesa 1"), (fila.Id, fila.IdLocal, fila.Serie, fila.Numero, fila.Obra));
            Assert.Equal((11m, 2.31m, 13.31m, primera.Fecha.Value.Date), (fila.TotalBase, fila.Cuota, fila.Total, fila.Fecha.Value.Date));
            Assert.Equal(1.32m, servicio.BusquedaRapida("mesa 2").Single().Total);
            // An id with no invoice gives an empty list. The empty filter, '*', '?', ';' and a
            // lone dot give null.
            Assert.Empty(servicio.BusquedaRapida(".99"));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
        }

        [Fact]
        public void MesasConSuComandaAbiertaPorSalonYSalones()
        {
            using var bd = Datos();
            // OBRA ids run 1 Mesa 1, 2 Mesa 2, 3 Barra, and 4 an obra of local 2. SALON 1 is
            // Comedor and 2 is Terraza.
            bd.Ejecutar("INSERT INTO OBRA (OBR_NOMBRE) VALUES ('Barra')");
            bd.Ejecutar("INSERT INTO OBRA (OBR_IDLOCAL, OBR_NOMBRE) VALUES (2, 'Terraza de otro local')");
            bd.Ejecutar("INSERT INTO SALON (SAL_NOMBRE) VALUES ('Comedor')");
            bd.Ejecutar("INSERT INTO SALON (SAL_NOMBRE) VALUES ('Terraza')");
            // Comedor seats obras 1, 3 and 4, and Terraza seats obra 2. Every MESA row is in local
            // 1.
            foreach (var (salon, obra) in new[] { (1, Mesa1), (1, 3), (1, 4), (2, Mesa2) })
                bd.Ejecutar("INSERT INTO MESA (MES_IDSALON, MES_IDLOCAL, MES_IDOBRA) VALUES (@p0, 1, @p1)", salon, obra);
            var facturas = new FacturaClService(bd.Nueva());
            var abierta = facturas.CrearFactura(facturas.NuevaFacturaDirecta(Ana, Mesa1, 1), Paella, Ana, 1, 1, 5, 1m, 0, 0);
            var cerrada = facturas.CrearFactura(facturas.NuevaFacturaDirecta(Ana, Mesa2, 1), Cafe, Ana, 0, 0, 0, 1m, 0, 0);
            facturas.CerrarComanda(cerrada.Id, cerrada.IdLocal);

            var mesas = new ObraService(bd.Nueva()).ObtenerMesas();
            // There is one entry per MESA row. Only table 1 shows an invoice, with its total of
            // 13.31 and its Obra left unloaded; the closed order on table 2 gives none.
            Assert.Equal(4, mesas.Count);
            var mesa1 = mesas.Single(m => m.Nombre == "Mesa 1");
            Assert.Equal((abierta.Id, 1, 13.31m), (mesa1.IdFacturaCl, mesa1.IdLocalFacturaCl, mesa1.TotalFactura));
            Assert.Equal(abierta.Id, mesa1.Factura.Id);
            Assert.Null(mesa1.Factura.Obra);
            Assert.Null(mesas.Single(m => m.Nombre == "Mesa 2").Factura);

            // Comedor lists Barra and Mesa 1 but not obra 4, whose own local 2 differs from the
            // MESA row's local 1.
            var comedor = new ObraService(bd.Nueva()).ObtenerMesasPorSalon(1, 1, bd.Cadena);
            Assert.Equal(new[] { "Barra", "Mesa 1" }, comedor.Select(m => m.Nombre).OrderBy(n => n));
            Assert.Equal((abierta.Id, 13.31m), (comedor.Single(m => m.Id == Mesa1).IdFacturaCl, comedor.Single(m => m.Id == Mesa1).TotalFactura));
            // Terraza's only table has just a closed order, so IdFacturaCl is 0. A salon with no
            // tables gives an empty list.
            Assert.Equal(0, new ObraService(bd.Nueva()).ObtenerMesasPorSalon(2, 1).Single().IdFacturaCl);
            Assert.Empty(new ObraService(bd.Nueva()).ObtenerMesasPorSalon(3, 1));
            Assert.Equal(4, new ObraService(bd.Nueva()).ObtenerTodos(bd.Cadena).Count);
            Assert.Equal(new[] { "Comedor", "Terraza" }, new SalonService(bd.Nueva()).ObtenerTodos(bd.Cadena).Select(s => s.Nombre).OrderBy(n => n));
        }
    }
}
