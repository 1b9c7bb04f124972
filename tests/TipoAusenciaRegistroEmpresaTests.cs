/*
 * Checks the absence type and company registry services on a database that starts empty, where
 * Obtener gives null and ObtenerTodos an empty list. After rows are inserted directly, both
 * services read them back through one shared unit of work.
 */
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class TipoAusenciaRegistroEmpresaTests
    {
        [Fact]
        public void TiposDeAusenciaYRegistroDeLaEmpresa()
        {
            using var bd = new BaseDatos();
            Assert.Null(new RegistroEmpresaService(bd.Nueva()).Obtener());
            Assert.Empty(new TipoAusenciaService(bd.Nueva()).ObtenerTodos());

            bd.Ejecutar("INSERT INTO TIPOAUSENCIA (TAU_NOMBRE) VALUES ('Vacaciones')");
            bd.Ejecutar("INSERT INTO TIPOAUSENCIA (TAU_NOMBRE) VALUES ('Baja médica')");
            bd.Ejecutar("INSERT INTO REGISTROEMPRESA (REM_NOMBRE) VALUES ('Garlato Hostelería SL')");

            using var uow = bd.Nueva();
            var tipos = new TipoAusenciaService(uow).ObtenerTodos();
            Assert.Equal(new[] { "Baja médica", "Vacaciones" }, tipos.Select(t => t.Nombre).OrderBy(n => n));
            // The inserts set no local id, yet each type reads back with IdLocal 1.
            Assert.All(tipos, t => Assert.Equal(1, t.IdLocal));
            Assert.Equal("Garlato Hostelería SL", new RegistroEmpresaService(uow).Obtener().Nombre);
        }
    }
}
