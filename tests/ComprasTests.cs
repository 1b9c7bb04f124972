/*
 * Seeds one shared database with purchasing data and checks how the order, order-line,
 * delivery-note and delivery-note-line services search, project and load it. The constructor fills
 * the reference tables, then builds three orders and three delivery notes from one template, so
 * the same codes, references, suppliers and reception locals appear on both sides. In quick
 * searches a leading dot turns the filter into an id or code lookup and a bare "%" lists
 * everything, while "", "*", "?", ";" and "." give null instead of a list. The service for
 * articles to receive gets its own database, since its test changes rows.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>
    /// Purchasing: supplier orders and their lines, delivery notes and their lines, over one
    /// database. Local 2 belongs to no company, so the documents it receives drop out of the joins.
    /// </summary>
    public class ComprasTests : IClassFixture<BaseDatos>
    {
        /// <summary>
        /// Every test of the class shares this through the xUnit class fixture, so the rows seeded
        /// once are seen by all of them, and no test here may change them.
        /// </summary>
        private readonly BaseDatos _bd;

        public ComprasTests(BaseDatos bd)
        {
            _bd = bd;
            // xUnit builds a new instance for each test but reuses the fixture, so seeding runs
            // only while the order table is still empty; without this guard each test would append
            // another copy and break every count below.
            if (Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM PEDIDOPR")) > 0)
                return;
            bd.Ejecutar("INSERT INTO EMPRESA (EMS_NOMBREFISCAL) VALUES (@p0)", "Garlato SL");
            // Local 1 points at company 1, inserted just above. Local 2 points at company 9, which
            // has no row, and that is what keeps documents received at local 2 out of the joined
            // searches.
            bd.Ejecutar("INSERT INTO LOCAL (LOC_IDEMPRESA, LOC_SH) VALUES (1, @p0)", "CEN");
            bd.Ejecutar("INSERT INTO LOCAL (LOC_IDEMPRESA, LOC_SH) VALUES (9, @p0)", "SIN");
            foreach (var sh in new[] { "ANA", "LUIS" })
                bd.Ejecutar("INSERT INTO EMPLEADO (EMP_SH) VALUES (@p0)", sh);
            foreach (var nombre in new[] { "Hierros Norte", "Maderas Sur" })
                bd.Ejecutar("INSERT INTO PROVEEDOR (PRO_NOMBRE) VALUES (@p0)", nombre);
            bd.Ejecutar("INSERT INTO OBRA (OBR_NOMBRE) VALUES (@p0)", "Nave");
            bd.Ejecutar("INSERT INTO SECCION (SEC_NOMBRE) VALUES (@p0)", "Ferretería");
            bd.Ejecutar("INSERT INTO FAMILIA (FAM_NOMBRE) VALUES (@p0)", "Fijación");
            bd.Ejecutar("INSERT INTO SUBFAMILIA (SFA_NOMBRE) VALUES (@p0)", "Métrica");
            bd.Ejecutar("INSERT INTO MARCAS (MAR_NOMBRE) VALUES (@p0)", "Fix");
            foreach (var (cod, desc) in new[] { (100, "Tornillo"), (200, "Tuerca") })
                bd.Ejecutar("INSERT INTO ARTICULO (ART_CODARTICULO, ART_DESCRIPCION, ART_IDSECCION, ART_IDFAMILIA, ART_IDSUBFAMILIA, ART_IDMARCA) VALUES (@p0, @p1, 1, 1, 1, 1)", cod, desc);
            // Supplier 2's row for article 1 goes in before supplier 1's, so a join that took the
            // first row found would give MS-1 and 0.7 instead of TN-1 and 0.5.
            bd.Ejecutar("INSERT INTO ARTICULOPROVEEDOR (APR_IDARTICULO, APR_IDPROVEEDOR, APR_REFERENCIA, APR_PRECIO) VALUES (1, 2, @p0, 0.7)", "MS-1");
            bd.Ejecutar("INSERT INTO ARTICULOPROVEEDOR (APR_IDARTICULO, APR_IDPROVEEDOR, APR_REFERENCIA, APR_PRECIO) VALUES (1, 1, @p0, 0.5)", "TN-1");

            // Each entry packs the table, the column prefix and the word inside the
            // supplier-number column, split on ':'. For the first entry the column built below is
            // PPR_NUMEROPEDIDOPROVEEDOR and the code prefix is "PP".
            foreach (var doc in new[] { "PEDIDOPR:PPR:PEDIDO", "ALBARANPR:ALP:ALBARAN" })
            {
                var (tabla, p, nombre) = (doc.Split(':')[0], doc.Split(':')[1], doc.Split(':')[2]);
                // Codes are the prefix's first two letters plus the suffix, e.g. "PP" + "-0001" =
                // "PP-0001". The third document is supplier 1's but is received at local 2. Each
                // header stores base 100 and amount 121, which the searches expose as a tax share
                // of 121 − 100 = 21.
                foreach (var (codigo, referencia, proveedor, recepcion) in new[] { ("-0001", "NORTE-77", 1, 1), ("-0002", "SUR-5", 2, 1), ("-0003", "NORTE-78", 1, 2) })
                    bd.Ejecutar($"INSERT INTO {tabla} ({p}_TIPODOC, {p}_CODIGOVISUALIZACION, {p}_NUMERO{nombre}PROVEEDOR, {p}_IDPROVEEDOR, {p}_IDLOCALRECEPCION, {p}_IDOBRA, {p}_IDLOCALOBRA, "
                        + $"{p}_IDCREADOR, {p}_IDMODIFICADOR, {p}_TOTALBASE, {p}_IMPORTE, {p}_FECHA, {p}_FECHAALTA, {p}_FECHAMODIFICACION) VALUES (1, @p0, @p1, @p2, @p3, 1, 1, 1, 2, 100, 121, @p4, @p4, @p4)",
                        p.Substring(0, 2) + codigo, referencia, proveedor, recepcion, new DateTime(2026, 3, 2));
            }
            // Order lines: id, article, supplier, concept, quantity, pending.
            foreach (var (pedido, articulo, proveedor, concepto, cantidad, pendiente) in new[] {
                (1, 1, 1, "Tornillo M6", 10m, 4m), (1, 2, 1, "Tuerca M6", 5m, 0m), (2, 1, 2, "Tornillo M8", 8m, 0m), (3, 2, 1, "Tuerca M8", 2m, 2m) })
                bd.Ejecutar("INSERT INTO LPEDIDOPR (LPP_IDPEDIDOPR, LPP_IDLOCAL, LPP_IDARTICULO, LPP_IDPROVEEDOR, LPP_CONCEPTO, LPP_CANTIDAD, LPP_CANTIDADPENDIENTE, LPP_PRECIO, LPP_TASADTO, "
                    + "LPP_TASAIVA, LPP_IMPORTE, LPP_IDCREADOR, LPP_IDMODIFICADOR) VALUES (@p0, 1, @p1, @p2, @p3, @p4, @p5, 2.5, 10, 21, 22.5, 1, 2)", pedido, articulo, proveedor, concepto, cantidad, pendiente);
            // All delivery-note lines have quantity 6, price 2.5 and a stored amount of 13.5. Note
            // 2's only line is article 1 for supplier 2, so its purchase price shows which
            // supplier row was joined.
            foreach (var (albaran, articulo, concepto) in new[] { (1, 1, "Tornillo M6"), (1, 2, "Tuerca M6"), (2, 1, "Tornillo M8") })
                bd.Ejecutar("INSERT INTO LALBARANPR (LAP_IDALBARANPR, LAP_IDLOCAL, LAP_IDARTICULO, LAP_CONCEPTO, LAP_CANTIDAD, LAP_PRECIO, LAP_TASADTO, LAP_TASAIVA, LAP_IMPORTE, "
                    + "LAP_IDCREADOR, LAP_IDMODIFICADOR) VALUES (@p0, 1, @p1, @p2, 6, 2.5, 10, 21, 13.5, 1, 2)", albaran, articulo, concepto);
        }

        [Fact]
        public void BusquedaRapidaDePedidosProyectaCadaUnionYSigueLaConvencion()
        {
            var servicio = new PedidoPrService(_bd.Nueva());
            // PP-0003 is received at a local with no company: the joins drop it.
            Assert.Equal(new[] { "PP-0001", "PP-0002" }, servicio.BusquedaRapida("%").Select(p => p.CodigoVisualizacion).OrderBy(c => c));
            // After the dot the code is compared with case ignored: ".pp-0001" finds "PP-0001".
            var pedido = servicio.BusquedaRapida(".pp-0001").Single();
            Assert.Equal(("1", "Hierros Norte", "NORTE-77", "Nave", "Garlato SL", "ANA", "LUIS", "CEN"),
                (pedido.TipoDoc, pedido.Proveedor, pedido.Ref_Ped_Prov, pedido.Obra, pedido.Empresa, pedido.Creador, pedido.Modificador, pedido.Recepcion));
            // Cuota is 21, the stored amount 121 less the base 100.
            Assert.Equal((100m, 21m, 121m, 1, 1, new DateTime(2026, 3, 2)), (pedido.TotalBase, pedido.Cuota, pedido.Total, pedido.Id, pedido.IdLocal, pedido.Fecha.Value));
            // The whole filter, first character included, is the text searched by name.
            Assert.Equal("PP-0001", servicio.BusquedaRapida("norte-77").Single().CodigoVisualizacion);
            Assert.Equal("PP-0002", servicio.BusquedaRapida("sur").Single().CodigoVisualizacion);
            // A code lookup that matches nothing gives an empty list, unlike the rejected filters
            // below, which give null.
            Assert.Empty(servicio.BusquedaRapida(".PP-9"));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
            // ObtenerTodos counts all three orders, PP-0003 included, so it does not drop local 2
            // the way the quick search does.
            Assert.Equal(3, servicio.ObtenerTodos().Count);
        }

        [Fact]
        public void ObtenerPorIdDaElPedidoConSusLineasYElArticuloDeSuProveedor()
        {
            var servicio = new PedidoPrService(_bd.Nueva());
            var pedido = servicio.ObtenerPorId(1);
            Assert.Equal(("PP-0001", 1, "CEN"), (pedido.CodigoVisualizacion, pedido.IdProveedor, pedido.Recepcion));
            Assert.Equal(new[] { "Tornillo M6", "Tuerca M6" }, pedido.Lineas.Select(l => l.Concepto).OrderBy(c => c));
            // The article row of the line's own supplier (not the other supplier's), none for an article it has no row for.
            Assert.Equal("TN-1", pedido.Lineas.Single(l => l.IdArticulo == 1).ArticuloProveedor.Referencia);
            // Article 2 has no row in the supplier-article table at all, so the line's
            // ArticuloProveedor stays null and the load still succeeds.
            Assert.Null(pedido.Lineas.Single(l => l.IdArticulo == 2).ArticuloProveedor);
            Assert.Null(servicio.ObtenerPorId(99));
        }

        [Fact]
        public void ObtenerPorIdConElMismoIdEnOtroLocalDaUnDocumento()
        {
            using var bd = new BaseDatos();
            // A fresh database, seeded by running this class's constructor on it, keeps the extra
            // rows below out of the shared fixture.
            new ComprasTests(bd);
            // Keys are id plus local: local 2 holds an order with the id of PP-0001.
            bd.Ejecutar("INSERT INTO PEDIDOPR (PPR_ID, PPR_IDLOCAL, PPR_IDPROVEEDOR, PPR_IDLOCALRECEPCION, PPR_IDOBRA, PPR_IDLOCALOBRA, PPR_IDCREADOR, PPR_IDMODIFICADOR) VALUES (1, 2, 1, 1, 1, 1, 1, 2)");
            // With two orders of id 1, one at each local, the lookup still gives a single document
            // with that id rather than throwing.
            Assert.Equal(1, new PedidoPrService(bd.Nueva()).ObtenerPorId(1).Id);
            bd.Ejecutar("INSERT INTO ALBARANPR (ALP_ID, ALP_IDLOCAL, ALP_IDPROVEEDOR, ALP_IDLOCALRECEPCION, ALP_IDOBRA, ALP_IDLOCALOBRA, ALP_IDCREADOR, ALP_IDMODIFICADOR) VALUES (1, 2, 1, 1, 1, 1, 1, 2)");
            Assert.Equal(1, new AlbaranPrService(bd.Nueva()).ObtenerPorId(1).Id);
        }

        [Fact]
        public void ObtenerPendientesDaLosPedidosConAlgoPorRecibir()
        {
            var servicio = new PedidoPrService(_bd.Nueva());
            // PP-0001 has 4 pending on its first line and PP-0003 has 2 on its only line, while
            // PP-0002 has none. PP-0003 is listed even though its reception local has no company,
            // so this query does not drop it the way the quick search does.
            Assert.Equal(new[] { "PP-0001", "PP-0003" }, servicio.ObtenerPendientes(_bd.Cadena).Select(p => p.CodigoVisualizacion).OrderBy(c => c));
        }

        [Fact]
        public void BusquedaListaDeLineasDePedidoProyectaCabeceraArticuloYProveedor()
        {
            var servicio = new LPedidoPrService(_bd.Nueva());
            // All four order lines are listed, the one on PP-0003 included, unlike the order quick
            // search.
            Assert.Equal(4, servicio.BusquedaLista("%").Count);
            var linea = servicio.BusquedaLista(".1").Single();
            Assert.Equal(("1", "100", "Tornillo", "Ferretería", "Fijación", "Métrica", "Fix", "TN-1", "Tornillo M6", "Hierros Norte", "ANA", "LUIS"),
                (linea.TipoDoc, linea.Codigo, linea.Articulo, linea.Seccion, linea.Familia, linea.Subfamilia, linea.Marca, linea.Ref_Pro, linea.Concepto, linea.Proveedor, linea.Creador, linea.Modificador));
            // PrecioCompra 0.5 comes from supplier 1's article row, not from the line price 2.5.
            // The total 22.5 is the stored line amount, which equals 10 × 2.5 = 25 less 10 %.
            Assert.Equal((10d, 4d, 2.5d, 0.5d, 21d, 10d, 22.5d), (linea.Cant, linea.Pte, linea.Precio, linea.PrecioCompra, linea.Iva, linea.Dto, linea.Total));
            Assert.Equal((1, 1, 1, 1), (linea.IdPedido, linea.IdLocalPedido, linea.IdLineas, linea.IdLocalLineas));
            Assert.Equal(new[] { 3, 4 }, servicio.BusquedaLista("m8").Select(l => l.IdLineas).OrderBy(i => i));
            Assert.Empty(servicio.BusquedaLista(".x"));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaLista(filtro));
            Assert.Equal(4, servicio.ObtenerTodos().Count);
        }

        [Fact]
        public void BusquedaRapidaYObtenerPorIdDeAlbaranes()
        {
            var servicio = new AlbaranPrService(_bd.Nueva());
            // AL-0003, received at local 2, is dropped in the same way as PP-0003.
            Assert.Equal(new[] { "AL-0001", "AL-0002" }, servicio.BusquedaRapida("%").Select(a => a.CodigoVisualizacion).OrderBy(c => c));
            var albaran = servicio.BusquedaRapida(".al-0002").Single();
            Assert.Equal(("Maderas Sur", "SUR-5", "Nave", "Garlato SL", "ANA", "LUIS", "CEN", 21m, 2), (albaran.Proveedor, albaran.Ref_Alb_Prov, albaran.Obra,
                albaran.Empresa, albaran.Creador, albaran.Modificador, albaran.Recepcion, albaran.Cuota, albaran.IdProveedor));
            // The quick search fills headers only; lines come from ObtenerPorId.
            Assert.Null(albaran.Lineas);
            // AL-0003 carries NORTE-78 and would also match "norte", so Single passes only because
            // that note is dropped by the joins.
            Assert.Equal("AL-0001", servicio.BusquedaRapida("norte").Single().CodigoVisualizacion);
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));

            Assert.Equal(new[] { "Tornillo M6", "Tuerca M6" }, servicio.ObtenerPorId(1).Lineas.Select(l => l.Concepto).OrderBy(c => c));
            // Note 3 exists but gives null here, like in the quick search, while ObtenerTodos
            // below still counts it.
            Assert.Null(servicio.ObtenerPorId(3));
            Assert.Null(servicio.ObtenerPorId(99));
            Assert.Equal(3, servicio.ObtenerTodos().Count);
        }

        [Fact]
        public void BusquedaListaDeLineasDeAlbaran()
        {
            var servicio = new LAlbaranPrService(_bd.Nueva());
            Assert.Equal(3, servicio.BusquedaLista("%").Count);
            // The filter is matched with case ignored and may hold a space: "tornillo m6" finds
            // one line of note 1.
            var linea = servicio.BusquedaLista("tornillo m6").Single();
            Assert.Equal(("1", "100", "Tornillo", "Fix", "Hierros Norte", "ANA", 6d, 0.5d, 13.5d, 1, 1),
                (linea.TipoDoc, linea.Codigo, linea.Articulo, linea.Marca, linea.Proveedor, linea.Creador, linea.Cant, linea.PrecioCompra, linea.Total, linea.IdAlbaran, linea.IdLocalAlbaran));
            // The delivery note of supplier 2: the article's row of supplier 2.
            Assert.Equal(0.7d, servicio.BusquedaLista(".3").Single().PrecioCompra);
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaLista(filtro));
            Assert.Equal(3, servicio.ObtenerTodos().Count);
        }
    }

    /// <summary>
    /// Uses its own database because it inserts, updates and deletes rows.
    /// </summary>
    public class PedidoArticuloRecibirServiceTests
    {
        [Fact]
        public void AnadirCambiarYBorrarQuedanEnLaBaseDeDatos()
        {
            using var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO ARTICULO (ART_DESCRIPCION) VALUES (@p0)", "Tornillo");
            var servicio = new PedidoArticuloRecibirService(bd.Nueva());
            string cantidad = "SELECT PAR_CANTIDAD FROM PEDIDOARTICULORECIBIR WHERE PAR_ID = @p0 AND PAR_IDLOCAL = @p1";

            // The first argument is the order: a second call with 7 adds to this row, while a call
            // with 8 makes a new row.
            var nuevo = servicio.Nuevo(7, 1, 1, 3);
            Assert.True(nuevo.Id > 0);
            Assert.Equal(1, nuevo.IdLocal);
            Assert.Equal(3m, Convert.ToDecimal(bd.Valor(cantidad, nuevo.Id, nuevo.IdLocal)));
            // The same article on the same order adds to its quantity: 3 + 2 = 5, on the same row.
            var mismo = servicio.Nuevo(7, 1, 1, 2);
            Assert.Equal((nuevo.Id, 5m), (mismo.Id, mismo.Cantidad));
            Assert.Equal(5m, Convert.ToDecimal(bd.Valor(cantidad, nuevo.Id, nuevo.IdLocal)));
            var otroPedido = servicio.Nuevo(8, 1, 1, 1);
            Assert.NotEqual(nuevo.Id, otroPedido.Id);

            // Only the row of order 7 comes back, with its article loaded.
            var lista = servicio.ObtenerPorPedido(7, 1);
            Assert.Equal("Tornillo", lista.Single().Articulo.Descripcion);

            servicio.Actualizar(nuevo.Id, nuevo.IdLocal, 9);
            Assert.Equal(9m, Convert.ToDecimal(bd.Valor(cantidad, nuevo.Id, nuevo.IdLocal)));
            servicio.Borrar(nuevo.Id, nuevo.IdLocal);
            // Once the row is deleted, the scalar query finds nothing and gives null.
            Assert.Null(bd.Valor(cantidad, nuevo.Id, nuevo.IdLocal));
            // The row of order 8 is the only one left.
            Assert.Equal(1, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM PEDIDOARTICULORECIBIR")));
        }
    }
}
