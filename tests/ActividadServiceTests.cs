/*
 * Checks ActividadService's quick-search convention and full listing against one database shared
 * by every test of the class through the fixture.
 */
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class ActividadServiceTests : IClassFixture<BaseDatos>
    {
        private readonly ActividadService _servicio;

        public ActividadServiceTests(BaseDatos bd)
        {
            // The constructor runs before each test while the database is shared, so the three
            // activities are seeded only while the table is still empty.
            if (System.Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM ACTIVIDAD")) == 0)
                foreach (var nombre in new[] { "Hostelería", "Comercio textil", "Taller" })
                    bd.Ejecutar("INSERT INTO ACTIVIDAD (ACT_NOMBRE) VALUES (@p0)", nombre);
            _servicio = new ActividadService(bd.Nueva());
        }

        [Fact]
        public void BusquedaRapidaSigueLaConvencion()
        {
            Assert.Equal(3, _servicio.BusquedaRapida("%").Count);
            Assert.Equal("Comercio textil", _servicio.BusquedaRapida(".2").Single().Nombre);
            // "te" becomes "TE" yet still matches the mixed-case names with "te" inside them, and
            // not Taller.
            Assert.Equal(new[] { "Comercio textil", "Hostelería" }, _servicio.BusquedaRapida("te").Select(a => a.Nombre).OrderBy(n => n));
            Assert.Equal("Taller", _servicio.BusquedaRapida("tall").Single().Nombre);
            // A code with no match gives an empty list, while each filter below gives null.
            Assert.Empty(_servicio.BusquedaRapida(".9"));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(_servicio.BusquedaRapida(filtro));
        }

        [Fact]
        public void ObtenerTodosDaCadaActividad()
        {
            Assert.Equal(new[] { "Comercio textil", "Hostelería", "Taller" }, _servicio.ObtenerTodos().Select(a => a.Nombre).OrderBy(n => n));
        }
    }
}
