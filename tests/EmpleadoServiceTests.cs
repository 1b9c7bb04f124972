/*
 * Tests the employee service, each test on its own database: password login, card login and
 * alternating punches, listing and quick search with an optional local, group and country, and one
 * flag in a permission string. Employees are written through one helper, so they share the same
 * postal code and their ids follow insertion order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using VeltaVik.GarlaTo.Dominio.Entidades.Enumeraciones;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class EmpleadoServiceTests
    {
        /// <summary>
        /// An argument of 0 for local, group or country names a row that does not exist, which is
        /// how the tests get missing joins.
        /// </summary>
        private static void Empleado(BaseDatos bd, string sh, string nombre, string activo, int idLocal, int idGrupo, int idPais, string clave, string ean)
        {
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_SH, EMP_NOMBRE, EMP_ESTAACTIVO, EMP_IDLOCAL, EMP_IDGRUPO, EMP_IDPAIS, EMP_CLAVE, EMP_EANTARJETA, EMP_CODPOSTAL) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, '46001')",
                sh, nombre, activo, idLocal, idGrupo, idPais, clave, ean);
        }

        [Fact]
        public void AutenticarDaElEmpleadoSoloConSuClave()
        {
            using var bd = new BaseDatos();
            Empleado(bd, "ana", "Ana Pérez", "S", 0, 0, 0, "secreta", null);
            Empleado(bd, "luis", "Luis Gómez", "S", 0, 0, 0, "otra", null);
            var servicio = new EmpleadoService(bd.Nueva());

            Assert.Equal("Ana Pérez", servicio.Autenticar("ana", "secreta").Nombre);
            // The overload with a third argument of null behaves like the two-argument call.
            Assert.Equal("Ana Pérez", servicio.Autenticar("ana", "secreta", null).Nombre);
            Assert.Null(servicio.Autenticar("ana", "otra"));
            // The password compare is case-sensitive.
            Assert.Null(servicio.Autenticar("ana", "SECRETA"));
            Assert.Null(servicio.Autenticar("pedro", "secreta"));
            Assert.Equal("Luis Gómez", servicio.ObtenerEmpleado("luis").Nombre);
            Assert.Null(servicio.ObtenerEmpleado("pedro"));
        }

        [Fact]
        public void FicharAlternaEntradaYSalidaYDevuelveElIdDelFichaje()
        {
            using var bd = new BaseDatos();
            Empleado(bd, "ana", "Ana Pérez", "S", 1, 0, 0, "x", "8400000000017");
            Empleado(bd, "luis", "Luis Gómez", "S", 1, 0, 0, "x", "");
            // A punch of another employee, which neither counts for Ana nor lets the ids match row counts.
            bd.Ejecutar("INSERT INTO FICHAJE (FIC_IDLOCAL, FIC_IDEMPLEADO, FIC_TIPO, FIC_FECHA, FIC_HORAREAL) VALUES (1, 2, 0, @p0, @p0)", new DateTime(2026, 3, 2, 8, 0, 0));
            var servicio = new EmpleadoService(bd.Nueva());

            var ana = servicio.LoginFichaje("8400000000017");
            Assert.Equal("ana", ana.Sh);
            // A card number that no employee has gives null.
            Assert.Null(servicio.LoginFichaje("8400000000024"));
            // An empty card gives null, even though the second employee's card is stored empty.
            Assert.Null(servicio.LoginFichaje(""));

            // With no punch yet, the next punch is an entry, and the out string is the time as
            // two-digit hours and minutes.
            Assert.Equal(SfcTipoFichaje.Entrada, servicio.GetHoraFichaje(ana, out var hora));
            Assert.Matches(new Regex("^[0-2][0-9]:[0-5][0-9]$"), hora);

            var dia = new DateTime(2026, 3, 2);
            // 486 minutes after midnight is 08:06, and the grace of 5 is stored as
            // FIC_TIEMPOGRACIA.
            var entrada = servicio.Fichar(ana.Id, ana.IdLocal, (int)SfcTipoFichaje.Entrada, 5, dia, dia.AddHours(8), dia.AddMinutes(486), dia.AddMinutes(486), dia.AddMinutes(486), 0, 0, 1, ana.Id, ana.Id);
            // The other employee's punch already took id 1, so the new id is 2.
            Assert.Equal(2, entrada);
            // The stored real time is the 08:06 value, read back by id, employee and grace.
            Assert.Equal(dia.AddMinutes(486), bd.Valor("SELECT FIC_HORAREAL FROM FICHAJE WHERE FIC_ID = @p0 AND FIC_IDEMPLEADO = @p1 AND FIC_TIEMPOGRACIA = 5", entrada, ana.Id));
            Assert.Equal(SfcTipoFichaje.Salida, servicio.GetHoraFichaje(ana, out _));

            var salida = servicio.Fichar(ana.Id, ana.IdLocal, (int)SfcTipoFichaje.Salida, 5, dia, dia.AddHours(14), dia.AddHours(14), dia, dia, 0, 0, 1, ana.Id, ana.Id);
            // The exit gets id 3, and after it the next expected punch is an entry again.
            Assert.Equal(3, salida);
            Assert.Equal(SfcTipoFichaje.Entrada, servicio.GetHoraFichaje(ana, out _));

            // The last punch is the latest in time, not the last one stored.
            servicio.Fichar(ana.Id, ana.IdLocal, (int)SfcTipoFichaje.Entrada, 5, dia.AddDays(-1), dia.AddHours(-16), dia.AddHours(-16), dia, dia, 0, 0, 1, ana.Id, ana.Id);
            // The entry dated a day earlier is stored last but is older than the exit, so the
            // expected type stays Entrada.
            Assert.Equal(SfcTipoFichaje.Entrada, servicio.GetHoraFichaje(ana, out _));
            // Three punches of this employee plus the other employee's one.
            Assert.Equal(4, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM FICHAJE")));
        }

        [Fact]
        public void ObtenerTodosYBusquedaRapidaConLocalGrupoYPais()
        {
            using var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO LOCAL (LOC_NOMBRE) VALUES ('Tienda Centro')");
            bd.Ejecutar("INSERT INTO GRUPOPERMISOS (GPE_PERMISOS) VALUES ('S')");
            bd.Ejecutar("INSERT INTO PAIS (PAI_NOMBRE) VALUES ('España')");
            Empleado(bd, "ana", "Ana Pérez", "S", 1, 1, 1, "x", null);
            Empleado(bd, "luis", "Luis Gómez", "N", 1, 0, 0, "x", null);
            Empleado(bd, "mar", "Mariana Ruiz", "S", 0, 1, 7, "x", null);
            var servicio = new EmpleadoService(bd.Nueva());

            // ObtenerTodos leaves out the employee whose active flag is "N".
            Assert.Equal(new[] { "Ana Pérez", "Mariana Ruiz" }, servicio.ObtenerTodos().Select(e => e.Nombre).OrderBy(n => n));

            var todos = servicio.BusquedaRapida("%").OrderBy(e => e.Id).ToList();
            // The quick search with "%" includes the inactive employee as well.
            Assert.Equal(3, todos.Count);
            Assert.Equal(("Tienda Centro", 1, "España", "46001"), (todos[0].Local.Nombre, todos[0].Grupo.Id, todos[0].NombrePais, todos[0].Cp));
            // Group 0 and country 0 have no row: Grupo is null, but the country name is an empty
            // string, not null.
            Assert.Equal(("Tienda Centro", null, ""), (todos[1].Local.Nombre, todos[1].Grupo, todos[1].NombrePais));
            // Local 0 has no row, so Local is null; country 7 is missing too, giving "".
            Assert.Equal((null, 1, ""), (todos[2].Local, todos[2].Grupo.Id, todos[2].NombrePais));

            var luis = servicio.BusquedaRapida(".2").Single();
            Assert.Equal(("Luis Gómez", "luis", 1), (luis.Nombre, luis.Sh, luis.IdLocal));
            // "ana" matches anywhere in the name, so "Mariana" is found as well.
            Assert.Equal(new[] { "Ana Pérez", "Mariana Ruiz" }, servicio.BusquedaRapida("ana").Select(e => e.Nombre).OrderBy(n => n));
            Assert.Equal("España", servicio.BusquedaRapida("ana p").Single().NombrePais);
            Assert.Empty(servicio.BusquedaRapida(".9"));
            // A null filter is rejected like the others.
            foreach (var filtro in new[] { "", null, "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
        }

        [Fact]
        public void TienePermisoModificarTicketLeeLaPosicion585()
        {
            using var bd = new BaseDatos();
            // 584 'N', then 'S', then 15 'N': 600 characters with 'S' only at the 585th (index
            // 584). The second group is the reverse.
            bd.Ejecutar("INSERT INTO GRUPOPERMISOS (GPE_PERMISOS) VALUES (@p0)", new string('N', 584) + "S" + new string('N', 15));
            bd.Ejecutar("INSERT INTO GRUPOPERMISOS (GPE_PERMISOS) VALUES (@p0)", new string('S', 584) + "N" + new string('S', 15));
            var servicio = new EmpleadoService(bd.Nueva());

            Assert.True(servicio.TienePermisoModificarTicket(1));
            Assert.False(servicio.TienePermisoModificarTicket(2));
            // Group 3 has no row, which gives false.
            Assert.False(servicio.TienePermisoModificarTicket(3));
        }
    }
}
