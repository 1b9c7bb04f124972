/*
 * Seeds a shared test database with one employee, one local, two zones and two stock adjustments,
 * then checks that the zone and adjustment quick searches return the expected DTOs. Both tests
 * read the same seeded rows, so their expected codes, names and counts depend on that insert order
 * and content.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>The quick searches that come back as DTOs: zones with their agent, stock adjustments with their employee and local.</summary>
    public class ZonaRegularizacionTests : IClassFixture<BaseDatos>
    {
        private readonly BaseDatos _bd;

        public ZonaRegularizacionTests(BaseDatos bd)
        {
            _bd = bd;
            // The fixture instance is shared by every test in the class while the constructor runs
            // once per test, so the rows are inserted only when EMPLEADO is still empty.
            if (Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM EMPLEADO")) > 0)
                return;
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_SH, EMP_NOMBRE) VALUES ('ANA', 'Ana Pérez')");
            bd.Ejecutar("INSERT INTO LOCAL (LOC_SH, LOC_NOMBRE) VALUES ('CEN', 'Central')");
            bd.Ejecutar("INSERT INTO ZONA (ZON_NOMBRE, ZON_KM, ZON_IDAGENTE) VALUES ('Norte', 12.5, 1)");
            // Agent id 0 matches no employee, which the tests expect to come back as an empty
            // agent name.
            bd.Ejecutar("INSERT INTO ZONA (ZON_NOMBRE, ZON_KM, ZON_IDAGENTE) VALUES ('Sur', 30, 0)");
            bd.Ejecutar("INSERT INTO REGULARIZACION (REG_IDLOCAL, REG_IDEMPLEADO, REG_CODIGOVISUALIZACION, REG_MOTIVO, REG_FECHA) VALUES (1, 1, 'RG-1', 'Rotura', @p0)", new DateTime(2024, 2, 1));
            bd.Ejecutar("INSERT INTO REGULARIZACION (REG_IDLOCAL, REG_IDEMPLEADO, REG_CODIGOVISUALIZACION, REG_MOTIVO, REG_FECHA) VALUES (1, 1, 'RG-2', 'Inventario anual', @p0)", new DateTime(2024, 6, 30));
        }

        [Fact]
        public void ZonasConElNombreCortoDeSuAgente()
        {
            var servicio = new ZonaService(_bd.Nueva());
            // The "12,5" expectation assumes a current culture that uses a comma as the decimal
            // separator, since the format uses it. The strings are sorted so that result order
            // does not matter.
            Assert.Equal(new[] { "1 Norte 12,5 ANA", "2 Sur 30 " },
                servicio.BusquedaRapida("%").Select(z => $"{z.Codigo} {z.Nombre} {z.Km:0.##} {z.Agente}").OrderBy(s => s));
            // A leading dot followed by a code is expected to return just that one record, here
            // zone 2, "Sur".
            Assert.Equal("", servicio.BusquedaRapida(".2").Single().Agente);
            Assert.Equal("Norte", servicio.BusquedaRapida("nor").Single().Nombre);
            // Each of these filters is expected to give null rather than an empty list.
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
            Assert.Equal(2, servicio.ObtenerTodos().Count);
        }

        [Fact]
        public void RegularizacionesConEmpleadoYLocal()
        {
            var servicio = new RegularizacionService(_bd.Nueva());
            var dto = servicio.BusquedaRapida(".rg-2").Single();
            // Comparing tuples checks all five DTO fields in a single assert.
            Assert.Equal(("RG-2", "Inventario anual", "ANA", "CEN", new DateTime(2024, 6, 30)), (dto.CodigoVisualizacion, dto.Motivo, dto.Empleado, dto.Local, dto.Fecha.Value));
            Assert.Equal("RG-1", servicio.BusquedaRapida("rot").Single().CodigoVisualizacion);
            Assert.Equal(new[] { "RG-1", "RG-2" }, servicio.BusquedaRapida("%").Select(r => r.CodigoVisualizacion).OrderBy(c => c));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
            Assert.Equal(2, servicio.ObtenerTodos().Count);
        }
    }
}
