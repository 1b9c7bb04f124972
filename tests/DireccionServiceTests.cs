/*
 * Checks that addresses are filtered by both owner and local, whether the connection string passed
 * is blank, empty or real.
 */
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class DireccionServiceTests
    {
        [Fact]
        public void ObtenerPorPropietarioYLocalFiltraPorAmbos()
        {
            using var bd = new BaseDatos();
            foreach (var (local, propietario, dir) in new[] { (1, 40, "Calle Mayor 1"), (2, 40, "Calle Ancha 2"), (1, 41, "Plaza 3") })
                bd.Ejecutar("INSERT INTO DIRECCION (DIR_IDLOCAL, DIR_IDPROPIETARIO, DIR_DIRECCION) VALUES (@p0, @p1, @p2)", local, propietario, dir);
            var servicio = new DireccionService(bd.Nueva());

            // A connection string of blanks counts as none.
            Assert.Equal("Calle Mayor 1", servicio.ObtenerPorPropietarioYLocal(40, 1, "  ").Single().Dir);
            Assert.Equal("Calle Ancha 2", servicio.ObtenerPorPropietarioYLocal(40, 2, bd.Cadena).Single().Dir);
            // Owner 41 has an address only at local 1, so asking for local 2 gives an empty list.
            Assert.Empty(servicio.ObtenerPorPropietarioYLocal(41, 2, ""));
            Assert.Equal(3, servicio.ObtenerTodos().Count);
        }
    }
}
