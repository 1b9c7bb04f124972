/*
 * Three families with modification dates spread apart, plus articles that set their web activity,
 * checked through quick search, listing with images, the web list and changes since a date.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class FamiliaServiceTests
    {
        [Fact]
        public void BusquedaListasWebYCambiosDesdeUnaFecha()
        {
            using var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO FAMILIA (FAM_NOMBRE, FAM_NOMBREFOTO, FAM_FECHAMODIFICACION) VALUES ('Bebidas', 'beb.jpg', @p0)", new DateTime(2026, 3, 1));
            bd.Ejecutar("INSERT INTO FAMILIA (FAM_NOMBRE, FAM_NOMBREFOTO, FAM_FECHAMODIFICACION) VALUES ('Postres', 'pos.jpg', @p0)", new DateTime(2026, 6, 1));
            bd.Ejecutar("INSERT INTO FAMILIA (FAM_NOMBRE, FAM_FECHAMODIFICACION) VALUES ('Tapas', @p0)", new DateTime(2026, 9, 1));
            // Bebidas has a web article in use; Postres only one out of use; Tapas one not on the web.
            foreach (var (familia, web, desuso) in new[] { (1, "S", "N"), (2, "S", "S"), (3, "N", "N") })
                bd.Ejecutar("INSERT INTO ARTICULO (ART_IDFAMILIA, ART_ESWEB, ART_ESTAENDESUSO) VALUES (@p0, @p1, @p2)", familia, web, desuso);
            var servicio = new FamiliaService(bd.Nueva());

            // "as" matches "Bebidas" and "Tapas" but not "Postres".
            Assert.Equal(new[] { "Bebidas", "Tapas" }, servicio.BusquedaRapida("as").Select(f => f.Nombre).OrderBy(n => n));
            Assert.Equal("Tapas", servicio.BusquedaRapida(".3").Single().Nombre);
            Assert.Null(servicio.BusquedaRapida(";"));
            Assert.Equal("pos.jpg", servicio.ObtenerTodos(bd.Cadena).Single(f => f.Id == 2).Imagen);
            var activas = servicio.ObtenerActivasWeb();
            // All three families are listed, but only the first has a web article still in use, so
            // only it is active. Tapas has no image and prints as nothing between the spaces.
            Assert.Equal(new[] { "1 Bebidas beb.jpg True", "2 Postres pos.jpg False", "3 Tapas  False" },
                activas.OrderBy(f => f.Id).Select(f => $"{f.Id} {f.Nombre} {f.Imagen} {f.ActivaWeb}"));
            // A date between the first and second modification dates gives the two later families.
            Assert.Equal(new[] { "Postres", "Tapas" }, servicio.Obtener("2026-05-31").Select(f => f.Nombre).OrderBy(n => n));
            // A string that is not a date, and null, both give every family.
            Assert.Equal(3, servicio.Obtener("no es fecha").Count);
            Assert.Equal(3, servicio.Obtener(null).Count);
        }
    }
}
