/*
 * Checks ClienteService searches and lookups, returned as DTOs, when the rows live in a database
 * other than the one its unit of work was built on.
 */
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class ClienteServiceTests
    {
        [Fact]
        public void ConsultasDeClientesEnLaBaseDadaComoDto()
        {
            using var otra = new BaseDatos();
            using var bd = new BaseDatos();
            foreach (var (nombre, nif, web) in new[] { ("Bar Pepe", "B1", "S"), ("Ferretería Luis", "B2", "N"), ("Pepa Ruiz", "B3", "S") })
                bd.Ejecutar("INSERT INTO CLIENTE (CLI_NOMBRE, CLI_NIF, CLI_TIENDAWEB) VALUES (@p0, @p1, @p2)", nombre, nif, web);
            // Built on the empty database. The first call given bd.Cadena moves it to bd, so the
            // later calls without a connection string still see the three customers.
            var servicio = new ClienteService(otra.Nueva());

            var encontrados = servicio.BusquedaRapida("pep", bd.Cadena);
            Assert.Equal(new[] { "B1", "B3" }, encontrados.Select(c => c.Nif).OrderBy(n => n));
            Assert.All(encontrados, c => Assert.Equal(1, c.IdLocal));
            // A leading dot searches by id, '%' matches every customer, and '?' yields null rather
            // than an empty list.
            Assert.Equal("Ferretería Luis", servicio.BusquedaRapida(".2", bd.Cadena).Single().Nombre);
            Assert.Equal(3, servicio.BusquedaRapida("%", bd.Cadena).Count);
            Assert.Null(servicio.BusquedaRapida("?", bd.Cadena));
            Assert.Equal(3, servicio.ObtenerTodos().Count);
            Assert.Equal(new[] { "B1", "B3" }, servicio.ObtenerClientesWeb("").Select(c => c.Nif).OrderBy(n => n));
            Assert.Equal("Pepa Ruiz", servicio.ObtenerPorId(3).Nombre);
            Assert.Null(servicio.ObtenerPorId(9));
            // Keys are id plus local: local 2 holds a customer with the same id.
            bd.Ejecutar("INSERT INTO CLIENTE (CLI_ID, CLI_IDLOCAL, CLI_NOMBRE) VALUES (3, 2, @p0)", "Pepa Ruiz");
            Assert.Equal("Pepa Ruiz", servicio.ObtenerPorId(3).Nombre);
        }
    }
}
