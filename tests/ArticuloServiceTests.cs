/*
 * Checks ArticuloService on one catalogue seeded once for the whole class: the plain entity list,
 * the point-of-sale card, the web-shop change feed, size and colour combinations, lots and the
 * quick search. Every expected figure comes from the rows Sembrar writes, so changing a seeded
 * value means changing the sums asserted below.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class ArticuloServiceTests : IClassFixture<BaseDatos>
    {
        private readonly BaseDatos _bd;
        private readonly IArticuloService _servicio;

        public ArticuloServiceTests(BaseDatos bd)
        {
            _bd = bd;
            // The constructor runs before each test on the shared fixture, so seeding happens only
            // while ARTICULO is empty.
            if (Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM ARTICULO")) == 0)
                Sembrar(bd);
            _servicio = new ArticuloService(bd.Nueva());
        }

        /// <summary>
        /// Cola (web, lots, stock 17 over five rows), Tónica (not web, stock 9), Agua (web, old, no
        /// stock); VAT General at 10 then 21.
        /// </summary>
        private static void Sembrar(BaseDatos bd)
        {
            bd.Ejecutar("INSERT INTO IVA (IVA_ID, IVA_NOMBRE) VALUES (1, 'General')");
            // Two rates for the same VAT; the web feed below reports 21.
            bd.Ejecutar("INSERT INTO IVATASA (IVT_IDIVA, IVT_TASAIVA) VALUES (1, 10)");
            bd.Ejecutar("INSERT INTO IVATASA (IVT_IDIVA, IVT_TASAIVA) VALUES (1, 21)");
            bd.Ejecutar("INSERT INTO SECCION (SEC_ID, SEC_NOMBRE) VALUES (1, 'Bebidas')");
            bd.Ejecutar("INSERT INTO FAMILIA (FAM_ID, FAM_NOMBRE) VALUES (1, 'Refrescos')");
            bd.Ejecutar("INSERT INTO SUBFAMILIA (SFA_ID, SFA_IDFAMILIA, SFA_NOMBRE) VALUES (1, 1, 'Colas')");
            bd.Ejecutar("INSERT INTO MARCAS (MAR_ID, MAR_NOMBRE) VALUES (1, 'Burbuja')");
            bd.Ejecutar("INSERT INTO PROVEEDOR (PRO_ID, PRO_NOMBRE) VALUES (1, 'Distribuciones Sur')");
            bd.Ejecutar("INSERT INTO TALLAJE (TAL_ID, TAL_NOMBRE) VALUES (1, 'Formato')");
            bd.Ejecutar("INSERT INTO LTALLAJE (LTA_ID, LTA_IDTALLAJE, LTA_NOMBRE) VALUES (3, 1, 'Lata')");
            bd.Ejecutar("INSERT INTO COLORES (COL_ID, COL_NOMBRE) VALUES (2, 'Rojo')");
            bd.Ejecutar("INSERT INTO COLORES (COL_ID, COL_NOMBRE) VALUES (5, 'Azul')");
            // Section, family, subfamily, brand, supplier and VAT are fixed at 1; the parameters
            // are, in order, id, code, model, description, colour, photo, price, kitchen flag, lot
            // control, comment group, web flag, both web prices and the two dates.
            const string articulo = "INSERT INTO ARTICULO (ART_ID, ART_CODARTICULO, ART_MODELO, ART_DESCRIPCION, ART_COLOR, ART_NOMBREFOTO, ART_PVP, " +
                "ART_ESCOCINA, ART_CONTROLLOTES, ART_IDCOMENTARIOS_GRUPO, ART_IDSECCION, ART_IDFAMILIA, ART_IDSUBFAMILIA, ART_IDMARCA, ART_IDPROVEEDOR, " +
                "ART_IDIVA, ART_ESWEB, ART_PVPWEB, ART_PVP2WEB, ART_FECHAALTA, ART_FECHAMODIFICACION) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, 1, 1, 1, 1, 1, 1, @p10, @p11, @p12, @p13, @p14)";
            bd.Ejecutar(articulo, 1, 101, "Cola", "Cola lata", 3, "cola.jpg", 1.5m, "S", "S", 7, "S", 12.1m, 24.2m,
                new DateTime(2020, 1, 1), new DateTime(2026, 6, 1, 10, 30, 0));
            bd.Ejecutar(articulo, 2, 102, "Tónica", "Tónica botella", 0, "", 2m, "N", "N", 0, "N", 3m, 0m,
                new DateTime(2025, 3, 1), new DateTime(2025, 3, 1));
            bd.Ejecutar(articulo, 3, 103, "Agua", "Agua mineral", 0, "", 1m, "N", "N", 0, "S", 1m, 0m,
                new DateTime(2010, 1, 1), new DateTime(2010, 1, 1));
            // Cola's UPC of 6.5, read back by the quick search as Upc.
            bd.Ejecutar("UPDATE ARTICULO SET ART_UPC = 6.5 WHERE ART_ID = 1");
            bd.Ejecutar("INSERT INTO ARTICULOPROVEEDOR (APR_IDARTICULO, APR_IDPROVEEDOR, APR_REFERENCIA, APR_PRECIO) VALUES (1, 1, 'PR-77', 0.8)");
            // Values are article, local, size chart, size, colour, lot, lot's local, available,
            // reserved and on order.
            const string existencia = "INSERT INTO LEXISTENCIA (LEX_IDARTICULO, LEX_IDLOCAL, LEX_IDTALLAJE, LEX_IDLTALLAJE, LEX_IDCOLOR, " +
                "LEX_IDLOTE, LEX_IDLOCALLOTE, LEX_DISPONIBLE, LEX_RESERVADO, LEX_PEDIDO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)";
            // Cola's rows: 4 and 6 for size 3 colour 2 in two locals, 0 for colour 5, then 5 and 2
            // in lots 1 and 2, summing 17; Tónica has one row of 9 and Agua none.
            bd.Ejecutar(existencia, 1, 1, 1, 3, 2, 0, 0, 4m, 1m, 2m);
            bd.Ejecutar(existencia, 1, 2, 1, 3, 2, 0, 0, 6m, 0m, 0m);
            bd.Ejecutar(existencia, 1, 1, 1, 3, 5, 0, 0, 0m, 0m, 0m);
            bd.Ejecutar(existencia, 1, 1, 0, 0, 0, 1, 1, 5m, 0m, 0m);
            bd.Ejecutar(existencia, 1, 1, 0, 0, 0, 2, 1, 2m, 0m, 0m);
            bd.Ejecutar(existencia, 2, 1, 0, 0, 0, 0, 0, 9m, 0m, 0m);
            const string lote = "INSERT INTO LOTE (LOT_ID, LOT_IDLOCAL, LOT_IDARTICULO, LOT_NUMLOTE, LOT_FECHACADUCIDAD, LOT_CONSUMIRPREFERENTEMENTE) " +
                "VALUES (@p0, 1, 1, @p1, @p2, @p3)";
            bd.Ejecutar(lote, 1, "L-001", new DateTime(2027, 1, 31), new DateTime(2026, 12, 31));
            bd.Ejecutar(lote, 2, "L-002", new DateTime(2027, 3, 31), new DateTime(2027, 2, 28));
            const string documento = "INSERT INTO LOTE_DOCS (LOD_IDLOTE, LOD_IDLOCALLOTE, LOD_IDLDOCUMENTO, LOD_IDLOCALLDOCUMENTO, LOD_TIPODOCUMENTO, LOD_CANTIDAD) " +
                "VALUES (@p0, 1, @p1, @p2, @p3, @p4)";
            // Lot 1 takes 5 on an "E" document; lot 2 takes 2 on an "S" document with no document
            // ids.
            bd.Ejecutar(documento, 1, 10, 1, "E", 5m);
            bd.Ejecutar(documento, 2, 0, 0, "S", 2m);
        }

        [Fact]
        public void CatalogoDaCadaArticuloConSuIvaYUnoPorId()
        {
            var todos = _servicio.ObtenerTodos();
            Assert.Equal(new[] { "Agua", "Cola", "Tónica" }, todos.Select(a => a.Modelo).OrderBy(m => m));
            Assert.All(todos, a => Assert.Equal("General", a.Iva.Nombre));
            var cola = _servicio.Obtener(1);
            Assert.Equal("Cola", cola.Modelo);
            Assert.Equal("General", cola.Iva.Nombre);
            // An unknown id gives null here.
            Assert.Null(_servicio.Obtener(99));
        }

        [Fact]
        public void FichaDelTpvSumaElStockDeTodasSusFilas()
        {
            var cola = _servicio.ObtenerPorId(1, _bd.Cadena);
            // Stock 17 adds every row of Cola whatever its local, size, colour or lot; EsLotes is
            // true from CONTROLLOTES 'S'.
            Assert.Equal(("Cola", 3, "cola.jpg", 1.5m, "S", true, 7, 17m),
                (cola.Nombre, cola.Color, cola.Imagen, cola.Importe, cola.EsCocina, cola.EsLotes, cola.IdComentarios_Grupo, cola.Stock));
            var tonica = _servicio.ObtenerPorId(2);
            Assert.Equal((2, false, 9m), (tonica.Id, tonica.EsLotes, tonica.Stock));
            Assert.Equal(0m, _servicio.ObtenerPorId(3).Stock);
            // Unlike Obtener, an unknown id here raises NullReferenceException.
            Assert.Throws<NullReferenceException>(() => _servicio.ObtenerPorId(99));
        }

        [Fact]
        public void TiendaWebDaLosArticulosCambiadosDesdeLaFecha()
        {
            // Since 2024-01-01: Cola (2026) and Tónica (2025); Agua, last changed in 2010, is left
            // out.
            var cambiados = _servicio.Obtener("2024-01-01", _bd.Cadena).OrderBy(a => a.IdArticulo).ToList();
            Assert.Equal(new[] { 1, 2 }, cambiados.Select(a => a.IdArticulo));
            var cola = cambiados[0];
            Assert.Equal(("101", "Cola", "Cola lata", "Bebidas", "Refrescos", "Colas", 1, 1, true, false),
                (cola.CodArticulo, cola.Modelo, cola.Descripcion, cola.Seccion, cola.Familia, cola.Subfamilia, cola.IdMarca, cola.IdProveedor, cola.EsWeb, cola.EstaEnDesuso));
            // Prices without VAT divide by 1.21, so 12.1 gives 10 and 24.2 gives 20; they are
            // rounded to four places before comparing.
            Assert.Equal((21m, 12.1m, 10m, 24.2m, 20m, 0m), (cola.TasaIva, cola.PvpWeb, Math.Round(cola.PvpWebSinIva, 4), cola.PvpWeb2, Math.Round(cola.PvpWeb2SinIva, 4), cola.Stock));
            Assert.Equal((new DateTime(2020, 1, 1), new DateTime(2026, 6, 1, 10, 30, 0)), (cola.fechaAlta, cola.fechaModificacion));
            Assert.False(cambiados[1].EsWeb);
            // An unreadable date reads from twenty years back.
            Assert.Equal(3, _servicio.Obtener("sin fecha").Count);
            Assert.Equal(3, _servicio.Obtener(null).Count);
        }

        [Fact]
        public void CombinacionesDanCadaTallaYColorConStockDeLosArticulosWeb()
        {
            var combinaciones = _servicio.ObtenerCombinaciones(_bd.Cadena).OrderBy(c => c.IdColor).ToList();
            // Only web articles with stock: rows with no size or colour give 5 + 2 = 7, size 3
            // colour 2 gives 4 + 6 = 10 across both locals; colour 5 at 0 is absent, and Agua,
            // though web, has no rows.
            Assert.Equal(new (int, string, int?, int?, decimal)[] { (1, "Cola", 0, 0, 7m), (1, "Cola", 3, 2, 10m) },
                combinaciones.Select(c => (c.IdArticulo, c.Modelo, c.IdLtallaje, c.IdColor, c.Stock)));
        }

        [Fact]
        public void LotesDeUnArticuloConSuStock()
        {
            var lotes = _servicio.ObtenerLotes(1, _bd.Cadena);
            // The order is fixed, L-002 before L-001; each lot's stock, 2 and 5, comes from its
            // own existence row.
            Assert.Equal(new[] { ("L-002", 2, 1, 2m), ("L-001", 1, 1, 5m) }, lotes.Select(l => (l.NumLote, l.IdLote, l.IdLocalLote, l.Stock)));
            Assert.Equal((new DateTime(2027, 1, 31), new DateTime(2026, 12, 31), 0m), (lotes[1].Caducidad, lotes[1].Preferentemente, lotes[1].Cantidad));
            // Cola's lot with opening stock is not Tónica's.
            Assert.Empty(_servicio.ObtenerLotes(2, _bd.Cadena));
        }

        [Fact]
        public void BusquedaRapidaSigueLaConvencion()
        {
            Assert.Equal(3, _servicio.BusquedaRapida("%").Count);
            // A code must match whole: ".101" finds Cola and ".1" below finds nothing.
            var cola = _servicio.BusquedaRapida(".101").Single();
            Assert.Equal((1, 101, "Cola lata", "PR-77", 0.8m, 1.5m, 6.5m, 1), (cola.Id, cola.CodArticulo, cola.Descripcion, cola.Referencia_Pro, cola.PrecioCompra, cola.Pvp, cola.Upc, cola.IdImpuesto));
            Assert.Equal(("Bebidas", "Refrescos", "Colas", "Burbuja", "Distribuciones Sur"), (cola.Seccion, cola.Familia, cola.Subfamilia, cola.Marca, cola.Proveedor));
            // Disponible 17 minus Reservado 1 gives DisponibleNeto 16; Pedido 2 comes from the
            // first existence row.
            Assert.Equal((17m, 1m, 16m, 2m), (cola.Disponible, cola.Reservado, cola.DisponibleNeto, cola.Pedido));
            // "tóni" upper-cases to "TÓNI" and still finds Tónica's description.
            Assert.Equal("Tónica", _servicio.BusquedaRapida("tóni").Single().Descripcion.Split(' ')[0]);
            Assert.Equal(new[] { 1 }, _servicio.BusquedaRapida("col").Select(a => a.Id));
            Assert.Empty(_servicio.BusquedaRapida(".1"));
            // Here null is among the filters; it, the empty string, a bare '.' and the three
            // unused prefixes all give null.
            foreach (var filtro in new[] { "", null, "*", "?", ";", "." })
                Assert.Null(_servicio.BusquedaRapida(filtro));
        }
    }
}
