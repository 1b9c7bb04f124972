/*
 * Checks the BI service's totals, breakdowns, sub-breakdowns, yearly comparisons, Excel lines and
 * per-customer section sales against figures the tests work out themselves from the same in-memory
 * invoice lines. DatosBI writes those lines and their name tables once into a fresh database that
 * every test of the class reads. Its Grupo method maps a line to its group in any dimension. Each
 * test calls the service and projects its DTOs into records or strings. It then compares them with
 * what Esperado, EsperadoAnual or Totales build, with both sides sorted by title where the
 * service's order is not the point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using VeltaVik.GarlaTo.Servicios.DTOs.BI;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>
    /// Invoices of 2024 and 2025 (one delivery note each) and the model they were made from, from
    /// which the tests work out the expected figures on their own.
    /// </summary>
    public sealed class DatosBI : IDisposable
    {
        /// <summary>
        /// Customer model: Agente indexes Empleado, Act, Grp, ZonaCli and ZonaDir index Actividad,
        /// Grupos and Zona, and Prov indexes Provincia; a 0 in an index field means the customer
        /// has none.
        /// </summary>
        public record Cli(string Nombre, int Agente, int Act, int Grp, int ZonaCli, string Dir, string Cp, string Pob, int Prov, int ZonaDir);
        /// <summary>
        /// Article model: Sec, Fam and Marca index the name tables; Sfa is null when there is no
        /// subfamily, and Marca 0 means no brand.
        /// </summary>
        public record Art(int Cod, string Desc, int Sec, int Fam, int? Sfa, int Marca);
        /// <summary>
        /// One delivery-note line: Fac is both the invoice ID and its delivery note's ID, DtoFcl
        /// and DtoAcl are the invoice and delivery-note discount percentages, Loc is the origin
        /// local, Vend the seller and Upc the unit cost.
        /// </summary>
        public record Lin(int Fac, DateTime Fecha, string Serie, int Cli, double DtoFcl, double DtoAcl, int Art, int Loc, int Vend, int Talla, int Color, decimal Importe, decimal Cantidad, decimal Upc)
        {
            /// <summary>
            /// Net sale with both discounts applied: the first line of invoice 1 gives 200 × 0.90 ×
            /// 0.95 = 171.
            /// </summary>
            public decimal Venta => Importe * (1 - (decimal)DtoAcl / 100) * (1 - (decimal)DtoFcl / 100);
            /// <summary>
            /// Cost takes no discount: the same line costs 60 × 2 = 120.
            /// </summary>
            public decimal Coste => Upc * Cantidad;
        }

        /// <summary>
        /// Index 0 of every name table is null so that an ID indexes its name directly. Rows are
        /// inserted from index 1 on, and an ID of 0 means no entry, shown as VACIO by Grupo or as
        /// empty text in the Excel lines.
        /// </summary>
        public static readonly string[] Seccion = { null, "Textil", "Calzado" }, Familia = { null, "Camisas", "Botas" },
            Marca = { null, "Garla" }, Color = { null, "Rojo", "Azul", "Verde" }, Zona = { null, "Centro" }, Actividad = { null, "Hostelería" },
            Grupos = { null, "Mayoristas" }, Talla = { null, "M", "L" }, Provincia = { null, "Madrid", "Sevilla" }, Local = { null, "CEN", "PLA" },
            Empleado = { null, "ANA", "LUIS" }, EmpresaFiscal = { null, "Norte SL", "Sur SA" }, EmpresaComercial = { null, "Norte", "Sur" };
        /// <summary>
        /// Company of each local by local ID: local 1 belongs to company 1 and local 2 to company
        /// 2.
        /// </summary>
        public static readonly int[] EmpresaDeLocal = { 0, 1, 2 };
        /// <summary>
        /// The second customer has activity, group and address zone 0, which is what makes VACIO
        /// groups appear.
        /// </summary>
        public static readonly Cli[] Clientes = { null, new("Bar Sol", 2, 1, 1, 1, "C/ Mayor 1", "28001", "Madrid", 1, 1), new("Tienda Luna", 1, 0, 0, 1, "Av. Sur 2", "41001", "Sevilla", 2, 0) };
        public static readonly Art[] Articulos = { null, new(101, "Camisa", 1, 1, 1, 1), new(102, "Bota", 2, 2, null, 0) };

        static DateTime D(int a, int m, int d) => new DateTime(a, m, d);
        /// <summary>
        /// Lines of one invoice must share date, series, customer and both discounts, because the
        /// constructor takes the invoice and delivery-note headers from the first line of each
        /// group.
        /// </summary>
        public static readonly Lin[] Lineas =
        {
            new(1, D(2025, 3, 10), "A", 1, 5, 10, 1, 1, 1, 1, 1, 200, 2, 60), new(1, D(2025, 3, 10), "A", 1, 5, 10, 2, 2, 2, 2, 2, 100, 1, 50),
            new(2, D(2025, 5, 14), "B", 2, 0, 0, 1, 2, 1, 2, 2, 120, 3, 30), new(2, D(2025, 5, 14), "B", 2, 0, 0, 2, 1, 2, 1, 1, 80, 1, 90),
            new(3, D(2025, 5, 18), "C", 1, 10, 0, 2, 1, 2, 1, 2, 60, 1, 20),
            new(4, D(2025, 5, 9), "A", 2, 0, 5, 1, 1, 1, 1, 1, 40, 1, 10),
            new(5, D(2025, 8, 20), "B", 1, 0, 0, 1, 1, 2, 2, 1, 300, 2, 100),
            // Their DOUBLE sum is not 0 but some 1E-17.
            new(6, D(2025, 10, 15), "B", 2, 0, 0, 2, 2, 2, 2, 2, 0.1m, 1, 0), new(6, D(2025, 10, 15), "B", 2, 0, 0, 2, 2, 2, 2, 2, 0.2m, 1, 0),
            new(6, D(2025, 10, 15), "B", 2, 0, 0, 2, 2, 2, 2, 2, -0.3m, 1, 0),
            new(7, D(2024, 3, 12), "A", 1, 0, 10, 1, 1, 1, 1, 1, 100, 1, 40), new(7, D(2024, 3, 12), "A", 1, 0, 10, 2, 2, 2, 2, 2, 40, 2, 15),
            new(8, D(2024, 5, 15), "B", 2, 5, 0, 1, 2, 1, 2, 3, 200, 2, 50),
            new(9, D(2024, 9, 10), "A", 1, 0, 0, 2, 1, 2, 1, 1, 500, 5, 60),
            // In the afternoon of the last day of last year.
            new(10, D(DateTime.Now.Year - 1, 12, 31).AddHours(18), "A", 1, 0, 0, 2, 2, 1, 1, 3, 70, 1, 20),
        };

        public BaseDatos Bd { get; } = new BaseDatos();

        /// <summary>
        /// Fills the name tables first, then one company, local, employee, customer, address and
        /// article for each of the indexes 1 and 2, and last the invoices with their delivery notes
        /// and lines.
        /// </summary>
        public DatosBI()
        {
            // Inserts rows 1 to Length − 1 of a name table; mas adds one extra column whose single
            // value goes in as @p2, as with PRV_IDPAIS = 1.
            void Nombres(string tabla, string pfx, string[] nombres, string mas = "", params object[] valores)
            {
                for (var i = 1; i < nombres.Length; i++)
                    Bd.Ejecutar($"INSERT INTO {tabla} ({pfx}_ID, {pfx}_NOMBRE{mas}) VALUES (@p0, @p1{(mas == "" ? "" : ", @p2")})", new object[] { i, nombres[i] }.Concat(valores).ToArray());
            }
            // Tables holding only an ID and a name; PAIS and TALLAJE get one row each, the row 1
            // that provinces and sizes point to.
            foreach (var (tabla, pfx, nombres) in new[] { ("SECCION", "SEC", Seccion), ("FAMILIA", "FAM", Familia), ("MARCAS", "MAR", Marca), ("COLORES", "COL", Color),
                ("ZONA", "ZON", Zona), ("ACTIVIDAD", "ACT", Actividad), ("GRUPO", "GRP", Grupos), ("PAIS", "PAI", new[] { null, "España" }), ("TALLAJE", "TAL", new[] { null, "Letras" }) })
                Nombres(tabla, pfx, nombres);
            Nombres("PROVINCIA", "PRV", Provincia, ", PRV_IDPAIS", 1);
            Nombres("LTALLAJE", "LTA", Talla, ", LTA_IDTALLAJE", 1);
            Nombres("SUBFAMILIA", "SFA", new[] { null, "Manga larga" }, ", SFA_IDFAMILIA", 1);
            for (var i = 1; i <= 2; i++)
            {
                Bd.Ejecutar("INSERT INTO EMPRESA (EMS_ID, EMS_NOMBREFISCAL, EMS_NOMBRECOMERCIAL) VALUES (@p0, @p1, @p2)", i, EmpresaFiscal[i], EmpresaComercial[i]);
                Bd.Ejecutar("INSERT INTO LOCAL (LOC_ID, LOC_IDEMPRESA, LOC_SH) VALUES (@p0, @p1, @p2)", i, EmpresaDeLocal[i], Local[i]);
                Bd.Ejecutar("INSERT INTO EMPLEADO (EMP_ID, EMP_SH) VALUES (@p0, @p1)", i, Empleado[i]);
                var c = Clientes[i];
                // Every customer is stored under local 1 with its own ID.
                Bd.Ejecutar("INSERT INTO CLIENTE (CLI_ID, CLI_IDLOCAL, CLI_NOMBRE, CLI_IDAGENTE, CLI_IDACTIVIDAD, CLI_IDGRUPO, CLI_IDZONA) VALUES (@p0, 1, @p1, @p2, @p3, @p4, @p5)",
                    i, c.Nombre, c.Agente, c.Act, c.Grp, c.ZonaCli);
                // The address reuses the customer ID both as its own ID and as the owner ID.
                Bd.Ejecutar("INSERT INTO DIRECCION (DIR_ID, DIR_IDLOCAL, DIR_TIPOPROPIETARIO, DIR_IDPROPIETARIO, DIR_IDLOCALPROPIETARIO, DIR_DIRECCION, DIR_CP, DIR_POBLACION, DIR_IDPROVINCIA, DIR_IDZONA) " +
                    "VALUES (@p0, 1, 0, @p0, 1, @p1, @p2, @p3, @p4, @p5)", i, c.Dir, c.Cp, c.Pob, c.Prov, c.ZonaDir);
                var a = Articulos[i];
                Bd.Ejecutar("INSERT INTO ARTICULO (ART_ID, ART_CODARTICULO, ART_DESCRIPCION, ART_IDSECCION, ART_IDFAMILIA, ART_IDSUBFAMILIA, ART_IDMARCA) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    i, a.Cod, a.Desc, a.Sec, a.Fam, a.Sfa, a.Marca);
            }
            foreach (var f in Lineas.GroupBy(l => l.Fac))
            {
                var l = f.First();
                // @p3 is used twice: the customer ID also fills FCL_IDDIRECCIONENVIO, which
                // matches the address stored under that same ID.
                Bd.Ejecutar("INSERT INTO FACTURACL (FCL_ID, FCL_IDLOCAL, FCL_SERIE, FCL_FECHA, FCL_IDCLIENTE, FCL_IDLOCALCLIENTE, FCL_IDDIRECCIONENVIO, FCL_TASADTO) VALUES (@p0, 1, @p1, @p2, @p3, 1, @p3, @p4)",
                    l.Fac, l.Serie, l.Fecha, l.Cli, l.DtoFcl);
                // The delivery note gets the invoice's ID, points back to it and carries the
                // delivery-note discount.
                Bd.Ejecutar("INSERT INTO ALBARANCL (ACL_ID, ACL_IDLOCAL, ACL_IDFACTURACL, ACL_IDLOCALFACTURACL, ACL_FECHA, ACL_TASADTO) VALUES (@p0, 1, @p0, 1, @p1, @p2)", l.Fac, l.Fecha, l.DtoAcl);
                // All lines use sizing 1 and store the line's size as LAC_IDLTALLAJE.
                foreach (var x in f)
                    Bd.Ejecutar("INSERT INTO LALBARANCL (LAC_IDLOCAL, LAC_IDALBARANCL, LAC_IDARTICULO, LAC_IDLOCALORIGEN, LAC_IDVENDEDOR, LAC_IDTALLAJE, LAC_IDLTALLAJE, LAC_IDCOLOR, LAC_IMPORTE, LAC_CANTIDAD, LAC_UPC) " +
                        "VALUES (1, @p0, @p1, @p2, @p3, 1, @p4, @p5, @p6, @p7, @p8)", x.Fac, x.Art, x.Loc, x.Vend, x.Talla, x.Color, x.Importe, x.Cantidad, x.Upc);
            }
        }

        /// <summary>The group (ID, name) of a line in a dimension, as the BI names them.</summary>
        public static (int Id, string Nombre) Grupo(string dim, Lin l)
        {
            // ZONA groups by the address zone, not the customer's zone. EMPRESA uses the
            // commercial name of the local's company, and SERIE has ID 0 with the series as its
            // name. Any other dimension, such as CLIENTE, groups by customer.
            var c = Clientes[l.Cli];
            var a = Articulos[l.Art];
            (int, string) Vacio(int id, string[] nombres) => id == 0 ? (0, "VACIO") : (id, nombres[id]);
            return dim switch
            {
                "SECCION" => (a.Sec, Seccion[a.Sec]),
                "FAMILIA" => (a.Fam, Familia[a.Fam]),
                "EMPRESA" => (EmpresaDeLocal[l.Loc], EmpresaComercial[EmpresaDeLocal[l.Loc]]),
                "SERIE" => (0, l.Serie),
                "LOCAL" => (l.Loc, Local[l.Loc]),
                "EMPLEADO" => (l.Vend, Empleado[l.Vend]),
                "AGENTE" => (c.Agente, Empleado[c.Agente]),
                "PROVINCIA" => (c.Prov, Provincia[c.Prov]),
                "ZONA" => Vacio(c.ZonaDir, Zona),
                "ACTIVIDAD" => Vacio(c.Act, Actividad),
                "GRUPO" => Vacio(c.Grp, Grupos),
                "MARCA" => Vacio(a.Marca, Marca),
                "TALLA" => (l.Talla, Talla[l.Talla]),
                "COLOR" => (l.Color, Color[l.Color]),
                _ => (l.Cli, c.Nombre),
            };
        }

        /// <summary>
        /// Drops the database once xUnit is done with the class's tests.
        /// </summary>
        public void Dispose() => Bd.Dispose();
    }

    /// <summary>
    /// xUnit builds DatosBI once for the class, so every test reads the same filled database.
    /// </summary>
    public class BIServiceTests : IClassFixture<DatosBI>
    {
        /// <summary>
        /// One breakdown row as plain values, so that record equality compares whole rows between
        /// the expected and the service output.
        /// </summary>
        private record Fila(int Id, string Titulo, decimal Ventas, decimal VentasAnt, decimal VarVentas, decimal PctVarVentas, decimal PctTotal, decimal PctTotalAnt,
            decimal Benef, decimal BenefAnt, decimal VarBenef, decimal PctVarBenef, decimal PctTotalBenef, decimal PctTotalBenefAnt, decimal Margen, decimal MargenAnt);
        /// <summary>
        /// The yearly series are held as joined text because a record compares arrays by reference,
        /// not by content.
        /// </summary>
        private record Anual(int Id, string Titulo, string Ventas, string Beneficios, string Margenes);

        private readonly BIService _servicio;
        private static readonly DatosBI.Lin[] Lineas = DatosBI.Lineas;

        public BIServiceTests(DatosBI datos)
        {
            // xUnit makes a new instance per test, so each test gets its own unit of work on the
            // shared database.
            _servicio = new BIService(datos.Bd.Nueva());
        }

        /// <summary>
        /// Rounds to two decimals, using Math.Round's default rounding to even on midpoints.
        /// </summary>
        private static decimal R(decimal x) => Math.Round(x, 2);
        /// <summary>
        /// Rounded percentage of a base; a zero or negative base gives 0. For example, Pct(109,
        /// 220) = 49.55 and Pct(5, 0) = 0.
        /// </summary>
        private static decimal Pct(decimal x, decimal sobre) => sobre > 0 ? R(x / sobre * 100) : 0;
        /// <summary>
        /// Both ends are inclusive, but hasta is a midnight value, so a line later on that day, as
        /// invoice 10 at 18:00 would be, falls outside.
        /// </summary>
        private static IEnumerable<DatosBI.Lin> Entre(DateTime desde, DateTime hasta) => Lineas.Where(l => l.Fecha >= desde && l.Fecha <= hasta);
        /// <summary>
        /// January to June of the later year and of the year before. These are lazy queries, run
        /// again on each use.
        /// </summary>
        private static readonly IEnumerable<DatosBI.Lin> Actual = Entre(new DateTime(2025, 1, 1), new DateTime(2025, 6, 30)), Anterior = Entre(new DateTime(2024, 1, 1), new DateTime(2024, 6, 30));

        /// <summary>
        /// Builds the expected breakdown from raw lines. Sales and cost are summed unrounded per
        /// group in each period, shares are taken over the period totals, benefit shares over total
        /// benefit, and margin is benefit over cost. For SECCION in Actual, Textil has sales 171 +
        /// 120 + 38 = 329 and cost 220. That gives benefit 109, margin 49.55 and share 329 / 548.5
        /// = 59.98.
        /// </summary>
        private static List<Fila> Esperado(IEnumerable<DatosBI.Lin> act, IEnumerable<DatosBI.Lin> ant, string dim)
        {
            Dictionary<(int Id, string Nombre), (decimal V, decimal C)> Sumas(IEnumerable<DatosBI.Lin> ls) =>
                ls.GroupBy(l => DatosBI.Grupo(dim, l)).ToDictionary(g => g.Key, g => (g.Sum(l => l.Venta), g.Sum(l => l.Coste)));
            var a = Sumas(act);
            var p = Sumas(ant);
            decimal tv = a.Values.Sum(x => x.V), tc = a.Values.Sum(x => x.C), pv = p.Values.Sum(x => x.V), pc = p.Values.Sum(x => x.C);
            // The union keeps groups sold in only one period; the missing side reads as zero
            // through GetValueOrDefault.
            return a.Keys.Union(p.Keys).Select(k =>
            {
                var (v, c) = a.GetValueOrDefault(k);
                var (va, ca) = p.GetValueOrDefault(k);
                decimal b = v - c, ba = va - ca;
                // Variations are relative to the earlier period, so a group with no earlier sales,
                // or with a non-positive earlier benefit, gets 0 percent.
                return new Fila(k.Id, k.Nombre, v, va, v - va, Pct(v - va, va), Pct(v, tv), Pct(va, pv), b, ba, b - ba, Pct(b - ba, ba), Pct(b, tv - tc), Pct(ba, pv - pc), Pct(b, c), Pct(ba, ca));
            }).OrderBy(f => f.Titulo).ToList();
        }

        private static List<Fila> Obtenido(List<DesgloseBI> r)
        {
            // Checks that the service lists rows by descending sales, then sorts them by title for
            // the comparison; rows with equal sales may come in any order.
            Assert.Equal(r.OrderByDescending(d => d.ImporteVentas).Select(d => d.ImporteVentas), r.Select(d => d.ImporteVentas));
            return r.Select(d => new Fila(d.Id, d.Titulo, d.ImporteVentas, d.ImporteVentasAnterior, d.ImporteVariacionVentas, d.PorcentajeVariacionVentas, d.TotalPorcentajeVentas,
                d.TotalPorcentajeVentasAnterior, d.ImporteBeneficios, d.ImporteBeneficiosAnterior, d.ImporteVariacionBeneficios, d.PorcentajeVariacionBeneficios,
                d.TotalPorcentajeBeneficios, d.TotalPorcentajeBeneficiosAnterior, d.PorcentajeMargen, d.PorcentajeMargenAnterior)).OrderBy(f => f.Titulo).ToList();
        }

        /// <summary>
        /// Two decimals in the culture set by BaseDatos, so both sides format the same way.
        /// </summary>
        private static string Lista(IEnumerable<decimal> xs) => string.Join(";", xs.Select(x => x.ToString("0.00")));

        /// <summary>
        /// Expected yearly comparison, with one slot per year from desde to the year before now,
        /// most recent first. With now in year Y, a line of Y − 1 lands in slot 0 and one of desde
        /// in slot Y − desde − 1. Years without lines stay 0.00.
        /// </summary>
        private static List<Anual> EsperadoAnual(IEnumerable<DatosBI.Lin> ls, string dim, int desde)
        {
            var hoy = DateTime.Now.Year;
            return ls.Where(l => l.Fecha.Year >= desde && l.Fecha.Year < hoy).GroupBy(l => DatosBI.Grupo(dim, l)).Select(g =>
            {
                decimal[] v = new decimal[hoy - desde], b = new decimal[hoy - desde], m = new decimal[hoy - desde];
                foreach (var ano in g.GroupBy(l => l.Fecha.Year))
                {
                    var i = hoy - ano.Key - 1;
                    // Sales are rounded per year before the benefit is taken; cost is not rounded.
                    decimal venta = R(ano.Sum(l => l.Venta)), coste = ano.Sum(l => l.Coste);
                    (v[i], b[i], m[i]) = (venta, venta - coste, Pct(venta - coste, coste));
                }
                return new Anual(g.Key.Id, g.Key.Nombre, Lista(v), Lista(b), Lista(m));
            }).OrderBy(a => a.Titulo).ToList();
        }

        private static List<Anual> Obtenido(List<VentasAnoBI> r) =>
            r.Select(a => new Anual(a.Id, a.Titulo, Lista(a.VentasAno), Lista(a.BeneficiosAno), Lista(a.MargenAno))).OrderBy(a => a.Titulo).ToList();

        /// <summary>
        /// Each total is rounded before the differences are taken. For Actual the margin is 548.5 −
        /// 380 = 168.5, and for Anterior it is 316 − 170 = 146.
        /// </summary>
        private static (decimal, decimal, decimal, decimal, decimal, decimal) Totales(IEnumerable<DatosBI.Lin> act, IEnumerable<DatosBI.Lin> ant)
        {
            decimal v = R(act.Sum(l => l.Venta)), c = R(act.Sum(l => l.Coste)), va = R(ant.Sum(l => l.Venta)), ca = R(ant.Sum(l => l.Coste));
            return (v, c, v - c, va, ca, va - ca);
        }

        private static (decimal, decimal, decimal, decimal, decimal, decimal) Totales(TotalesVentasBI t) =>
            (t.Ventas, t.CosteVentas, t.MargenBruto, t.VentasAnt, t.CosteVentasAnt, t.MargenBrutoAnt);

        [Fact]
        public void TotalesDelAnoHastaLaFechaFrenteAlAnoDesde()
        {
            // Period 1 with interval 0 up to the end date must compare with the same months of the
            // year given as desde, which are exactly the Actual and Anterior ranges.
            Assert.Equal(Totales(Actual, Anterior), Totales(_servicio.ObtenerTotalesVentas(1, 0, "2024", "30/06/2025")));
        }

        // Quarter from its first month; previous week a whole week back; a week ending on Sunday;
        // previous half year.
        [Theory]
        [InlineData(2, 3, "2024", "15/05/2025", "2025-04-01", "2025-05-15", "2024-04-01", "2024-05-15")]
        [InlineData(3, 0, "", "17/05/2025", "2025-05-12", "2025-05-17", "2025-05-05", "2025-05-10")]
        [InlineData(2, 0, "2024", "18/05/2025", "2025-05-12", "2025-05-18", "2024-05-13", "2024-05-18")]
        [InlineData(3, 6, "", "30/06/2025", "2025-01-01", "2025-06-30", "2024-07-01", "2024-12-30")]
        public void TotalesDeCadaIntervalo(int periodo, int intervalo, string desde, string fechaFin, string ini, string fin, string iniAnt, string finAnt)
        {
            // fechaFin goes to the service as day/month/year text, while the expected ranges are
            // parsed from ISO strings at midnight.
            Assert.Equal(Totales(Entre(DateTime.Parse(ini), DateTime.Parse(fin)), Entre(DateTime.Parse(iniAnt), DateTime.Parse(finAnt))),
                Totales(_servicio.ObtenerTotalesVentas(periodo, intervalo, desde, fechaFin)));
        }

        [Fact]
        public void UnaSumaDoubleConExponenteNoRompe()
        {
            // All totals are expected to be zero: invoice 6, in this end date's month, nets to 0
            // with a cost of 0, and the service must give exact zeros rather than a tiny
            // remainder.
            Assert.Equal((0m, 0m, 0m, 0m, 0m, 0m), Totales(_servicio.ObtenerTotalesVentas(2, 1, "2024", "31/10/2025")));
            // A group with zero sales still appears: invoice 6's article 2 yields one Calzado row
            // with 0 sales.
            Assert.Equal(new[] { ("Calzado", 0m) }, _servicio.VentasDesgloseSecciones(2, 1, "2024", "31/10/2025").Select(d => (d.Titulo, d.ImporteVentas)));
            // A single customer, whose total rounds to 0.
            Assert.Equal(0m, R(_servicio.VentasClientesSecciones(2, 1, "2024", "31/10/2025").Single().TotalVentas));
        }

        [Theory]
        [InlineData("Secciones", "SECCION")]
        [InlineData("Empresas", "EMPRESA")]
        [InlineData("Series", "SERIE")]
        [InlineData("Locales", "LOCAL")]
        [InlineData("Empleados", "EMPLEADO")]
        [InlineData("Agentes", "AGENTE")]
        [InlineData("Provincias", "PROVINCIA")]
        [InlineData("Zonas", "ZONA")]
        [InlineData("Actividades", "ACTIVIDAD")]
        [InlineData("Grupos", "GRUPO")]
        [InlineData("Marcas", "MARCA")]
        [InlineData("Tallas", "TALLA")]
        [InlineData("Colores", "COLOR")]
        [InlineData("Clientes", "CLIENTE")]
        public void DesgloseYComparativaDeCadaDimension(string metodo, string dim)
        {
            // Finds the method by name, VentasDesglose plus the plural, so a renamed method fails
            // here. Every one of them takes period 1, interval 0, desde and the end date.
            var desglose = (List<DesgloseBI>)typeof(BIService).GetMethod("VentasDesglose" + metodo).Invoke(_servicio, new object[] { 1, 0, "2024", "30/06/2025" });
            Assert.Equal(Esperado(Actual, Anterior, dim), Obtenido(desglose));
            // The comparison from 2024 is checked against all lines, which EsperadoAnual limits to
            // the years from 2024 to last year.
            var comparativa = (List<VentasAnoBI>)typeof(BIService).GetMethod("VentasComparativa" + metodo).Invoke(_servicio, new object[] { 2024 });
            Assert.Equal(EsperadoAnual(Lineas, dim, 2024), Obtenido(comparativa));
        }

        [Theory]
        [InlineData("SECCION", "FAMILIA", 1, "Textil")]
        [InlineData("LOCAL", "EMPLEADO", 1, "CEN", 2, "PLA")]
        [InlineData("SERIE", "CLIENTE", 0, "A")]
        [InlineData("ZONA", "MARCA", 0, "VACIO")]
        // Every selected local, and the empty zone together with a real one in either order.
        [InlineData("LOCAL", "EMPRESA", 1, "CEN", 2, "PLA")]
        [InlineData("ZONA", "CLIENTE", 0, "VACIO", 1, "Centro")]
        [InlineData("ZONA", "CLIENTE", 1, "Centro", 0, "VACIO")]
        public void SubdesgloseDeUnaSeleccion(string desglose, string subdesglose, params object[] filas)
        {
            // filas holds flattened (Id, name) pairs: 1, CEN, 2, PLA becomes [(1, CEN), (2, PLA)].
            var sel = Enumerable.Range(0, filas.Length / 2).Select(i => ((int)filas[2 * i], (string)filas[2 * i + 1])).ToList();
            var seleccion = new ListaSeleccion { Filas = sel.Select(s => new DesgloseBI { Id = s.Item1, Titulo = s.Item2 }).ToList() };
            // A line is chosen when its group in the breakdown dimension equals a selected pair by
            // both ID and name, so selections must follow Grupo's naming, such as ID 0 for a
            // series.
            bool Elegida(DatosBI.Lin l) => sel.Contains(DatosBI.Grupo(desglose, l));
            // The expected sub-breakdown is the ordinary breakdown of the chosen lines only, over
            // the same two periods.
            Assert.Equal(Esperado(Actual.Where(Elegida), Anterior.Where(Elegida), subdesglose),
                Obtenido(_servicio.SubdesgloseVentas(seleccion, 1, 0, "2024", "30/06/2025", desglose, subdesglose)));
            Assert.Equal(EsperadoAnual(Lineas.Where(Elegida), subdesglose, 2024),
                Obtenido(_servicio.SubdesgloseComparativaVentas(seleccion, 1, 0, 2024, desglose, subdesglose)));
        }

        [Fact]
        public void LineasExcelDeUnAno()
        {
            // Flattens a line into one string so lines compare as text. The amount is fixed to
            // four decimals, and LacTasaDto stays at its default on the expected side.
            string Texto(LineaBI x) => string.Join("|", x.FechaFcl, x.FechaAcl, x.Empresa, x.LocalOrigen, x.Agente, x.Cliente, x.Direccion, x.Cp, x.DirPoblacion, x.Provincia,
                x.ZonaDireccion, x.ZonaCliente, x.Actividad, x.Grupo, x.CodArticulo, x.Descripcion, x.Seccion, x.Familia, x.Subfamilia, x.Marca, x.Talla, x.Color,
                x.LacCantidad, x.LacTasaDto, x.LacImporte.ToString("0.0000"), x.AclTasaDto, x.FclTasaDto);
            // On the expected lines, Empresa is the fiscal name of the local's company and Agente
            // is the line's seller. Missing zone, activity, group or brand names become empty
            // text.
            var esperado = Lineas.Where(l => l.Fecha.Year == 2025).Select(l =>
            {
                var c = DatosBI.Clientes[l.Cli];
                var a = DatosBI.Articulos[l.Art];
                return Texto(new LineaBI
                {
                    FechaFcl = l.Fecha, FechaAcl = l.Fecha, Empresa = DatosBI.EmpresaFiscal[DatosBI.EmpresaDeLocal[l.Loc]], LocalOrigen = DatosBI.Local[l.Loc],
                    Agente = DatosBI.Empleado[l.Vend], Cliente = c.Nombre, Direccion = c.Dir, Cp = c.Cp, DirPoblacion = c.Pob, Provincia = DatosBI.Provincia[c.Prov],
                    ZonaDireccion = DatosBI.Zona[c.ZonaDir] ?? "", ZonaCliente = DatosBI.Zona[c.ZonaCli] ?? "", Actividad = DatosBI.Actividad[c.Act] ?? "",
                    Grupo = DatosBI.Grupos[c.Grp] ?? "", CodArticulo = a.Cod, Descripcion = a.Desc, Seccion = DatosBI.Seccion[a.Sec], Familia = DatosBI.Familia[a.Fam],
                    Subfamilia = a.Sfa == null ? "" : "Manga larga", Marca = DatosBI.Marca[a.Marca] ?? "", Talla = DatosBI.Talla[l.Talla], Color = DatosBI.Color[l.Color],
                    LacCantidad = (double)l.Cantidad, LacImporte = l.Importe, AclTasaDto = l.DtoAcl, FclTasaDto = l.DtoFcl
                });
            }).OrderBy(t => t);
            // Both sides are sorted, so the service's order is not checked.
            Assert.Equal(esperado, _servicio.ObtenerExcelBIVentas(2025).Select(Texto).OrderBy(t => t));
        }

        [Fact]
        public void VentasDeCadaClientePorSeccion()
        {
            // Expected per customer, ordered by name: the total rounded, plus sections 1 and 2
            // even when nothing was bought in one. In Actual, customer 2 has Textil sales of 120 +
            // 38 = 158 with cost 100, so margin 58.00. Calzado has sales of 80 with cost 90, so
            // benefit −10 and margin −11.11.
            var esperado = Actual.GroupBy(l => l.Cli).OrderBy(g => DatosBI.Clientes[g.Key].Nombre).Select(g => (g.Key, DatosBI.Clientes[g.Key].Nombre, R(g.Sum(l => l.Venta)),
                string.Join(";", Enumerable.Range(1, 2).Select(s =>
                {
                    var ls = g.Where(l => DatosBI.Articulos[l.Art].Sec == s);
                    decimal v = ls.Sum(l => l.Venta), c = ls.Sum(l => l.Coste);
                    return $"{s} {DatosBI.Seccion[s]} {v:0.00} {v - c:0.00} {Pct(v - c, c):0.00}";
                }))));
            // The service's sections are put in ID order and its total is rounded like the
            // expected one.
            var obtenido = _servicio.VentasClientesSecciones(1, 0, "2024", "30/06/2025").Select(v => (v.Id, v.Cliente, R(v.TotalVentas),
                string.Join(";", v.Secciones.OrderBy(s => s.Id).Select(s => $"{s.Id} {s.Seccion} {s.Venta:0.00} {s.Beneficio:0.00} {s.Margen:0.00}"))));
            Assert.Equal(esperado, obtenido);
        }
    }
}
