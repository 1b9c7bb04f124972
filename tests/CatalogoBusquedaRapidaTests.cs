/*
 * Runs one data-driven test per catalogue service. Each test inserts two rows into the service's
 * table and checks, by their Ids, what the search returns for match-all, dot-prefixed, partial and
 * empty or symbol-only filters. It also checks what the full listing returns. Each case pairs a
 * table and text column with delegates that build the search and the listing from a unit of work.
 * All cases share one fixture database, and the new rows are expected to be Ids 1 and 2, which
 * holds only while nothing else writes to these tables.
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
    /// The quick search and full listing of the catalogue and organisation look-ups, one case per
    /// service: two stored rows, of which each search must bring back only the right ones.
    /// </summary>
    public class CatalogoBusquedaRapidaTests : IClassFixture<BaseDatos>
    {
        private readonly BaseDatos _bd;

        public CatalogoBusquedaRapidaTests(BaseDatos bd)
        {
            _bd = bd;
        }

        /// <summary>A service's table, its name column (and code column, when the code is not the Id), its search and listing.</summary>
        private record Caso(string Tabla, string Columna, string ColumnaCodigo, Func<UnitOfWork, Func<string, IList>> Buscar,
            Func<UnitOfWork, Func<IList>> Todos, object[] Valores = null, string[] Filtros = null);

        /// <summary>
        /// Shortcut for cases with text values, which use the default rows and filters;
        /// columnaCodigo is passed only when the code is a separate column.
        /// </summary>
        private static Caso C(string tabla, string columna, Func<UnitOfWork, Func<string, IList>> buscar, Func<UnitOfWork, Func<IList>> todos, string columnaCodigo = null)
        {
            return new Caso(tabla, columna, columnaCodigo, buscar, todos);
        }

        /// <summary>
        /// Cases keyed by service name, the key also serving as the theory's data. Line-type
        /// services are searched with BusquedaLista instead of BusquedaRapida. LExistencia stores
        /// the article IDs 15 and 27 and searches by those numbers.
        /// </summary>
        private static readonly Dictionary<string, Caso> Casos = new Dictionary<string, Caso>
        {
            ["ArticuloColor"] = C("ARTICULOCOLOR", "ACO_NOMBRE", u => new ArticuloColorService(u).BusquedaRapida, u => new ArticuloColorService(u).ObtenerTodos),
            ["ArticuloCuentaContable"] = C("ARTICULOCUENTACONTABLE", "ACC_NOMBRE", u => new ArticuloCuentaContableService(u).BusquedaRapida, u => new ArticuloCuentaContableService(u).ObtenerTodos),
            ["ArticuloEan"] = C("ARTICULOEAN", "AEA_CODIGOEAN", u => new ArticuloEanService(u).BusquedaRapida, u => new ArticuloEanService(u).ObtenerTodos),
            ["ArticuloEmbalaje"] = C("ARTICULOEMBALAJE", "AEM_NOMBRE", u => new ArticuloEmbalajeService(u).BusquedaRapida, u => new ArticuloEmbalajeService(u).ObtenerTodos),
            ["ArticuloMarca"] = C("ARTICULOMARCA", "AMA_NOMBRE", u => new ArticuloMarcaService(u).BusquedaRapida, u => new ArticuloMarcaService(u).ObtenerTodos),
            ["ArticuloMontaje"] = C("ARTICULOMONTAJE", "AMO_NOMBRE", u => new ArticuloMontajeService(u).BusquedaRapida, u => new ArticuloMontajeService(u).ObtenerTodos),
            ["ArticuloProveedor"] = C("ARTICULOPROVEEDOR", "APR_REFERENCIA", u => new ArticuloProveedorService(u).BusquedaRapida, u => new ArticuloProveedorService(u).ObtenerTodos),
            ["ArticuloTalla"] = C("ARTICULOTALLA", "ATA_NOMBRE", u => new ArticuloTallaService(u).BusquedaRapida, u => new ArticuloTallaService(u).ObtenerTodos),
            ["ArticuloUbicacion"] = C("ARTICULOUBICACION", "AUB_NOMBRE", u => new ArticuloUbicacionService(u).BusquedaRapida, u => new ArticuloUbicacionService(u).ObtenerTodos),
            ["ArticuloUnidad"] = C("ARTICULOUNIDAD", "AUN_NOMBRE", u => new ArticuloUnidadService(u).BusquedaRapida, u => new ArticuloUnidadService(u).ObtenerTodos),
            ["CaracteristicasGrupo"] = C("CARACTERISTICASGRUPO", "CGR_NOMBRE", u => new CaracteristicasGrupoService(u).BusquedaRapida, u => new CaracteristicasGrupoService(u).ObtenerTodos),
            ["ComentariosGrupo"] = C("COMENTARIOS_GRUPO", "CGP_NOMBRE", u => new ComentariosGrupoService(u).BusquedaRapida, u => () => new ComentariosGrupoService(u).ObtenerTodos()),
            ["CuentaContable"] = C("CUENTACONTABLE", "CCO_NOMBRE", u => new CuentaContableService(u).BusquedaRapida, u => new CuentaContableService(u).ObtenerTodos, "CCO_CODIGO"),
            ["Embalaje"] = C("EMBALAJE", "EMB_NOMBRE", u => new EmbalajeService(u).BusquedaRapida, u => new EmbalajeService(u).ObtenerTodos),
            ["Empresa"] = C("EMPRESA", "EMS_NOMBRECOMERCIAL", u => new EmpresaService(u).BusquedaRapida, u => new EmpresaService(u).ObtenerTodos),
            ["Iva"] = C("IVA", "IVA_NOMBRE", u => new IvaService(u).BusquedaRapida, u => new IvaService(u).ObtenerTodos),
            ["LExistencia"] = new Caso("LEXISTENCIA", "LEX_IDARTICULO", null, u => new LExistenciaService(u).BusquedaRapida, u => new LExistenciaService(u).ObtenerTodos,
                new object[] { 15, 27 }, new[] { "15", "27" }),
            ["Local"] = C("LOCAL", "LOC_NOMBRE", u => new LocalService(u).BusquedaRapida, u => new LocalService(u).ObtenerTodos),
            ["LTallaje"] = C("LTALLAJE", "LTA_NOMBRE", u => new LTallajeService(u).BusquedaRapida, u => new LTallajeService(u).ObtenerTodos),
            ["LTraspaso"] = C("LTRASPASO", "LTR_DESCRIPCION", u => new LTraspasoService(u).BusquedaLista, u => new LTraspasoService(u).ObtenerTodos),
            ["LRegularizacion"] = C("LREGULARIZACION", "LRG_DESCRIPCION", u => new LRegularizacionService(u).BusquedaLista, u => new LRegularizacionService(u).ObtenerTodos),
            ["Marcas"] = C("MARCAS", "MAR_NOMBRE", u => new MarcasService(u).BusquedaRapida, u => new MarcasService(u).ObtenerTodos),
            ["NotaTransporte"] = C("NOTATRANSPORTE", "NTR_OBSERVACIONES", u => new NotaTransporteService(u).BusquedaRapida, u => new NotaTransporteService(u).ObtenerTodos, "NTR_CODIGOVISUALIZACION"),
            ["Proveedor"] = C("PROVEEDOR", "PRO_NOMBRE", u => new ProveedorService(u).BusquedaRapida, u => new ProveedorService(u).ObtenerTodos),
            ["Seccion"] = C("SECCION", "SEC_NOMBRE", u => new SeccionService(u).BusquedaRapida, u => new SeccionService(u).ObtenerTodos),
            ["Subfamilia"] = C("SUBFAMILIA", "SFA_NOMBRE", u => new SubfamiliaService(u).BusquedaRapida, u => new SubfamiliaService(u).ObtenerTodos),
            ["Tallaje"] = C("TALLAJE", "TAL_NOMBRE", u => new TallajeService(u).BusquedaRapida, u => () => new TallajeService(u).ObtenerTodos()),
            ["Tarifa"] = C("TARIFA", "TAR_NOMBRE", u => new TarifaService(u).BusquedaRapida, u => new TarifaService(u).ObtenerTodos),
            ["Traspaso"] = C("TRASPASO", "TRA_OBSERVACIONES", u => new TraspasoService(u).BusquedaRapida, u => new TraspasoService(u).ObtenerTodos, "TRA_CODIGOVISUALIZACION"),
            ["LAlbaranCl"] = C("LALBARANCL", "LAC_CONCEPTO", u => new LAlbaranClService(u).BusquedaLista, u => new LAlbaranClService(u).ObtenerTodos),
            ["LPresupuesto"] = C("LPRESUPUESTO", "LPR_DESCRIPCION", u => new LPresupuestoService(u).BusquedaLista, u => new LPresupuestoService(u).ObtenerTodos),
        };

        /// <summary>
        /// One theory row per case key.
        /// </summary>
        public static IEnumerable<object[]> Servicios => Casos.Keys.Select(k => new object[] { k });

        /// <summary>
        /// Items differ in type from one service to the next, so Id is read by reflection and must
        /// be an int; sorting makes the result order irrelevant.
        /// </summary>
        private static int[] Ids(IList lista)
        {
            return lista.Cast<object>().Select(e => (int)e.GetType().GetProperty("Id").GetValue(e)).OrderBy(i => i).ToArray();
        }

        [Theory]
        [MemberData(nameof(Servicios))]
        public void BusquedaYListadoSiguenLaConvencion(string servicio)
        {
            var caso = Casos[servicio];
            // By default the rows are Rojo claro and Azul marino, which the filters ro and zul
            // then tell apart.
            var valores = caso.Valores ?? new object[] { "Rojo claro", "Azul marino" };
            // Cases with a code column also store DOC-1 and DOC-2 as codes.
            for (var i = 0; i < 2; i++)
                if (caso.ColumnaCodigo == null)
                    _bd.Ejecutar($"INSERT INTO {caso.Tabla} ({caso.Columna}) VALUES (@p0)", valores[i]);
                else
                    _bd.Ejecutar($"INSERT INTO {caso.Tabla} ({caso.Columna}, {caso.ColumnaCodigo}) VALUES (@p0, @p1)", valores[i], "DOC-" + (i + 1));

            using var uow = _bd.Nueva();
            var buscar = caso.Buscar(uow);
            // A % filter must match both rows.
            Assert.Equal(new[] { 1, 2 }, Ids(buscar("%")));
            // A dot followed by text must find row 2 by Id, or by code when the case has a code
            // column, ignoring case: .doc-2 finds DOC-2.
            Assert.Equal(new[] { 2 }, Ids(buscar(caso.ColumnaCodigo == null ? ".2" : ".doc-2")));
            // The whole filter is the text: "ro" is in "ROJO CLARO" only, its "o" in both.
            var filtros = caso.Filtros ?? new[] { "ro", "zul" };
            Assert.Equal(new[] { 1 }, Ids(buscar(filtros[0])));
            Assert.Equal(new[] { 2 }, Ids(buscar(filtros[1])));
            // An empty filter, or a lone asterisk, question mark, semicolon or dot, must yield
            // null rather than an empty list.
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(buscar(filtro));
            // The listing must return both rows.
            Assert.Equal(new[] { 1, 2 }, Ids(caso.Todos(uow)()));
        }

        /// <summary>A null filter, as an empty search box binds, returns null like an empty one.</summary>
        [Fact]
        public void FiltroNuloDevuelveNull()
        {
            using var uow = _bd.Nueva();
            // Runs on whatever rows the tables hold, since the result must be null either way.
            Assert.All(Casos.Values, caso => Assert.Null(caso.Buscar(uow)(null)));
        }
    }
}
