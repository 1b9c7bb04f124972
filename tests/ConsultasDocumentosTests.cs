/*
 * One theory runs the same listing and quick-search checks over five services, each found by
 * reflection from its entity name and built over a fresh unit of work. Each case writes three rows
 * into its own table of the shared fixture, so no case disturbs another's counts. Tables with no
 * code column are looked up by id, the others by code.
 */
using System;
using System.Collections;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>Quick search and listing of currencies, supplier invoices, expenses, customer groups and inventories.</summary>
    public class ConsultasDocumentosTests : IClassFixture<BaseDatos>
    {
        private readonly BaseDatos _bd;

        public ConsultasDocumentosTests(BaseDatos bd)
        {
            _bd = bd;
        }

        [Theory]
        [InlineData("Divisa", "DIVISA", "DIV_NOMBRE", null)]
        [InlineData("Gasto", "GASTO", "GAS_NOMBRE", null)]
        [InlineData("Grupo", "GRUPO", "GRP_NOMBRE", null)]
        [InlineData("FacturaPr", "FACTURAPR", "FPR_NUMEROFACTURAPROVEEDOR", "FPR_CODIGOVISUALIZACION")]
        [InlineData("Inventario", "INVENTARIO", "INV_NOMBRE", "INV_CODIGOVISUALIZACION")]
        public void BusquedaRapidaYListadoSiguenLaConvencion(string entidad, string tabla, string columnaNombre, string columnaCodigo)
        {
            foreach (var (nombre, codigo) in new[] { ("Euro", "A-1"), ("Dólar", "A-2"), ("Libra", "B-7") })
                _bd.Ejecutar(columnaCodigo == null
                    ? $"INSERT INTO {tabla} ({columnaNombre}) VALUES (@p0)"
                    : $"INSERT INTO {tabla} ({columnaNombre}, {columnaCodigo}) VALUES (@p0, @p1)", nombre, codigo);
            // The type is looked up by name in the assembly of ServicioBase, e.g. "Divisa" gives
            // VeltaVik.GarlaTo.Servicios.DivisaService.
            var tipo = typeof(ServicioBase).Assembly.GetType("VeltaVik.GarlaTo.Servicios." + entidad + "Service");
            dynamic servicio = Activator.CreateInstance(tipo, (IUnitOfWork)_bd.Nueva());
            // Inventario has a code column but is still read through Nombre; only FacturaPr is
            // read through NumeroFacturaProveedor.
            string Nombres(object lista) => string.Join(",", ((IEnumerable)lista).Cast<dynamic>()
                .Select(e => (string)e.GetType().GetProperty(columnaCodigo == null || entidad == "Inventario" ? "Nombre" : "NumeroFacturaProveedor").GetValue(e)).OrderBy(n => n));

            Assert.Equal("Dólar,Euro,Libra", Nombres(servicio.ObtenerTodos()));
            Assert.Equal("Dólar,Euro,Libra", Nombres(servicio.BusquedaRapida("%")));
            // Matching ignores case: "l" finds the lower-case l in "Dólar" and the capital in
            // "Libra", but nothing in "Euro".
            Assert.Equal("Dólar,Libra", Nombres(servicio.BusquedaRapida("l")));
            Assert.Equal("Libra", Nombres(servicio.BusquedaRapida(columnaCodigo == null ? ".3" : ".b-7")));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
        }
    }
}
