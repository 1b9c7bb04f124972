/*
 * Checks what the catalogue services give the web shop, each fact on a fresh BaseDatos. One theory
 * runs the same date-cutoff checks over six services, each reached through a table entry that
 * builds the service on a unit of work and returns its Obtener method. The other facts seed rows
 * with plain SQL and read them back through a service, checking the sizes attached to a sizing,
 * the active-on-the-web flag and the joined VAT types and accounts. Expected ids assume each table
 * numbers its rows from 1 in a fresh database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>
    /// What the web shop reads from the catalogue: the rows changed since a date, the sections,
    /// brands and subfamilies with their active-on-the-web flag, and the sections with their VAT
    /// types and accounts.
    /// </summary>
    public class CatalogoWebTests
    {
        /// <summary>
        /// Keyed by the name the theory receives. Each value pairs the table to seed with a factory
        /// that wraps a unit of work in the service and returns its Obtener as a two-string
        /// delegate. This lets one test body drive six services whose lists hold different element
        /// types.
        /// </summary>
        private static readonly Dictionary<string, (string Tabla, Func<UnitOfWork, Func<string, string, IList>> Obtener)> Cambiados =
            new Dictionary<string, (string, Func<UnitOfWork, Func<string, string, IList>>)>
            {
                ["Colores"] = ("COLORES", u => new ColoresService(u).Obtener),
                ["Marcas"] = ("MARCAS", u => new MarcasService(u).Obtener),
                ["Seccion"] = ("SECCION", u => new SeccionService(u).Obtener),
                ["Subfamilia"] = ("SUBFAMILIA", u => new SubfamiliaService(u).Obtener),
                ["Tallaje"] = ("TALLAJE", u => new TallajeService(u).Obtener),
                ["LTallaje"] = ("LTALLAJE", u => new LTallajeService(u).Obtener),
            };

        /// <summary>
        /// One single-element argument array per key, so xUnit runs the theory six times, once per
        /// service.
        /// </summary>
        public static IEnumerable<object[]> ServiciosCambiados => Cambiados.Keys.Select(k => new object[] { k });

        private static string[] Nombres(IEnumerable lista)
        {
            // The lists are untyped, so Nombre is read by reflection. Sorting makes the comparison
            // independent of the order in which the service returns rows.
            return lista.Cast<object>().Select(e => (string)e.GetType().GetProperty("Nombre").GetValue(e)).OrderBy(n => n).ToArray();
        }

        [Theory]
        [MemberData(nameof(ServiciosCambiados))]
        public void ObtenerDaLasFilasCambiadasDesdeLaFecha(string servicio)
        {
            var (tabla, obtener) = Cambiados[servicio];
            // Column names are the table's three-letter prefix plus the field: COLORES gives
            // COL_NOMBRE and COL_FECHAMODIFICACION.
            var prefijo = new Dictionary<string, string> { ["COLORES"] = "COL", ["MARCAS"] = "MAR", ["SECCION"] = "SEC", ["SUBFAMILIA"] = "SFA", ["TALLAJE"] = "TAL", ["LTALLAJE"] = "LTA" }[tabla];
            using var bd = new BaseDatos();
            // The older row is stamped at midnight and the newer one mid-morning of a later day,
            // so the cutoffs below fall on both sides of each.
            bd.Ejecutar($"INSERT INTO {tabla} ({prefijo}_NOMBRE, {prefijo}_FECHAMODIFICACION) VALUES (@p0, @p1)", "Viejo", new DateTime(2024, 1, 10));
            bd.Ejecutar($"INSERT INTO {tabla} ({prefijo}_NOMBRE, {prefijo}_FECHAMODIFICACION) VALUES (@p0, @p1)", "Nuevo", new DateTime(2024, 3, 5, 9, 30, 0));

            using var uow = bd.Nueva();
            var buscar = obtener(uow);
            // A cutoff equal to the older row's day keeps that row, so the bound is inclusive. One
            // day later drops it.
            Assert.Equal(new[] { "Nuevo", "Viejo" }, Nombres(buscar("2024-01-10", "")));
            Assert.Equal(new[] { "Nuevo" }, Nombres(buscar("2024-01-11", "")));
            // Day first, as the es-ES culture reads it: 5 March.
            Assert.Equal(new[] { "Nuevo" }, Nombres(buscar("05/03/2024", "")));
            Assert.Empty(buscar("06/03/2024", ""));
            // Text that does not parse as a date, and null, apply no cutoff: both rows come back.
            Assert.Equal(new[] { "Nuevo", "Viejo" }, Nombres(buscar("no es fecha", "")));
            Assert.Equal(new[] { "Nuevo", "Viejo" }, Nombres(buscar(null, "")));
        }

        [Fact]
        public void TallajeCambiadoTraeSusTallas()
        {
            using var bd = new BaseDatos();
            // The sizing is the first row of a fresh table, id 1. Two sizes point to it, and the
            // one pointing to id 2 must not be attached.
            bd.Ejecutar("INSERT INTO TALLAJE (TAL_NOMBRE, TAL_FECHAMODIFICACION) VALUES ('Calzado', @p0)", new DateTime(2024, 3, 5));
            bd.Ejecutar("INSERT INTO LTALLAJE (LTA_IDTALLAJE, LTA_NOMBRE) VALUES (1, '42')");
            bd.Ejecutar("INSERT INTO LTALLAJE (LTA_IDTALLAJE, LTA_NOMBRE) VALUES (1, '43')");
            bd.Ejecutar("INSERT INTO LTALLAJE (LTA_IDTALLAJE, LTA_NOMBRE) VALUES (2, '44')");

            var tallaje = new TallajeService(bd.Nueva()).Obtener("2024-03-01", "").Single();
            Assert.Equal(new[] { "42", "43" }, Nombres(tallaje.ListaTallas));
        }

        [Fact]
        public void ActivasWebMarcaSoloLasQueTienenArticulosEnLaWebYEnUso()
        {
            using var bd = new BaseDatos();
            // Each of the three tables gets ids 1 to 3, named Activa, Desuso and Tienda, with the
            // lower-cased name plus .jpg as image.
            foreach (var (tabla, prefijo) in new[] { ("MARCAS", "MAR"), ("SECCION", "SEC"), ("SUBFAMILIA", "SFA") })
                foreach (var nombre in new[] { "Activa", "Desuso", "Tienda" })
                    bd.Ejecutar($"INSERT INTO {tabla} ({prefijo}_NOMBRE, {prefijo}_NOMBREFOTO) VALUES (@p0, @p1)", nombre, nombre.ToLower() + ".jpg");
            // Offsetting each family id by 6 lets the last assertion show that IdFamilia is read
            // from its own column and not taken from Id.
            bd.Ejecutar("UPDATE SUBFAMILIA SET SFA_IDFAMILIA = SFA_ID + 6");
            // Article 1 is on the web and in use; 2 is on the web but out of use; 3 is not on the web.
            foreach (var (id, web, desuso) in new[] { (1, "S", "N"), (2, "S", "S"), (3, "N", "N") })
                bd.Ejecutar("INSERT INTO ARTICULO (ART_IDMARCA, ART_IDSECCION, ART_IDSUBFAMILIA, ART_ESWEB, ART_ESTAENDESUSO) VALUES (@p0, @p0, @p0, @p1, @p2)", id, web, desuso);

            using var uow = bd.Nueva();
            // Every row comes back, not only the active ones. Only id 1, whose article is both on
            // the web and in use, is True.
            var esperado = new[] { "1 Activa activa.jpg True", "2 Desuso desuso.jpg False", "3 Tienda tienda.jpg False" };
            Assert.Equal(esperado, new MarcasService(uow).ObtenerActivasWeb().Select(m => $"{m.Id} {m.Nombre} {m.Imagen} {m.ActivaWeb}").OrderBy(s => s));
            Assert.Equal(esperado, new SeccionService(uow).ObtenerActivasWeb().Select(m => $"{m.Id} {m.Nombre} {m.Imagen} {m.ActivaWeb}").OrderBy(s => s));
            var subfamilias = new SubfamiliaService(uow).ObtenerActivasWeb();
            Assert.Equal(esperado, subfamilias.Select(m => $"{m.Id} {m.Nombre} {m.Imagen} {m.ActivaWeb}").OrderBy(s => s));
            Assert.All(subfamilias, s => Assert.Equal(s.Id + 6, s.IdFamilia));
        }

        [Fact]
        public void BusquedaDeSeccionesTraeSusIvasYCuentas()
        {
            using var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO IVA (IVA_NOMBRE) VALUES ('General')");
            bd.Ejecutar("INSERT INTO IVA (IVA_NOMBRE) VALUES ('Reducido')");
            bd.Ejecutar("INSERT INTO CUENTACONTABLE (CCO_CODIGO, CCO_NOMBRE) VALUES ('700', 'Ventas')");
            bd.Ejecutar("INSERT INTO CUENTACONTABLE (CCO_CODIGO, CCO_NOMBRE) VALUES ('600', 'Compras')");
            // Bebidas buys at IVA 2 and sells at IVA 1, with sales account 1 and purchase account
            // 2. Reading a purchase value through the sales column, or the reverse, would give
            // Bebidas the other name.
            bd.Ejecutar("INSERT INTO SECCION (SEC_NOMBRE, SEC_IDIVACOMPRA, SEC_IDIVAVENTA, SEC_IDCUENTACONTABLEVENTAS, SEC_IDCUENTACONTABLECOMPRAS) VALUES ('Bebidas', 2, 1, 1, 2)");
            bd.Ejecutar("INSERT INTO SECCION (SEC_NOMBRE, SEC_IDIVACOMPRA, SEC_IDIVAVENTA, SEC_IDCUENTACONTABLEVENTAS, SEC_IDCUENTACONTABLECOMPRAS) VALUES ('Postres', 1, 2, 2, 1)");

            // '%' is expected to match every section, and the lower-case 'beb' to find 'Bebidas'
            // whatever the case. Each pass builds its service on a fresh unit of work.
            foreach (var filtro in new[] { "%", "beb" })
            {
                var servicio = new SeccionService(bd.Nueva());
                var seccion = servicio.BusquedaRapida(filtro).Single(s => s.Nombre == "Bebidas");
                Assert.Equal("Reducido", seccion.IvaCompra.Nombre);
                Assert.Equal("General", seccion.IvaVenta.Nombre);
                Assert.Equal("Ventas", seccion.CuentaContableVentas.Nombre);
                Assert.Equal("Compras", seccion.CuentaContableCompras.Nombre);
            }
        }
    }
}
