/*
 * Exercises the visit service against a seeded test database: building an unsaved visit, saving
 * it, updating a copy, and reading visits back through lookups and quick searches. Sembrar inserts
 * the rows every test relies on, and Grabar stores a visit at 09:30 today, optionally with the
 * bonus time type so the customer's bonus of 10 is drawn down. Writes go through one unit of work,
 * while reads that must see stored state use a fresh one from bd.Nueva(). Assertions check both
 * the returned objects and raw rows read with bd.Valor.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class IntervencionesServiceTests
    {
        /// <summary>Technician 1, customer 1/1 with address 1/1 and a bonus of 10, type 1, time applied 1 (plain) and 2 (bonus).</summary>
        private static BaseDatos Sembrar()
        {
            // Each test seeds its own BaseDatos and disposes it with using, so ids such as 1 and 2
            // in the asserts refer to these rows only.
            var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_ID, EMP_SH) VALUES (1, 'TEC1')");
            bd.Ejecutar("INSERT INTO CLIENTE (CLI_ID, CLI_IDLOCAL, CLI_NOMBRECOMERCIAL) VALUES (1, 1, 'Bar Pepe')");
            bd.Ejecutar("INSERT INTO DIRECCION (DIR_ID, DIR_IDLOCAL, DIR_DIRECCION) VALUES (1, 1, 'C/ Mayor 1')");
            bd.Ejecutar("INSERT INTO INTTIPO (ITT_ID) VALUES (1)");
            bd.Ejecutar("INSERT INTO INT_TIEMPOA (ITA_ID, ITA_ESBONO) VALUES (1, 'N')");
            bd.Ejecutar("INSERT INTO INT_TIEMPOA (ITA_ID, ITA_ESBONO) VALUES (2, 'S')");
            bd.Ejecutar("INSERT INTO BONOCLIENTE (BCL_IDCLIENTE, BCL_IDLOCALCLIENTE, BCL_CANTIDAD) VALUES (1, 1, 10)");
            return bd;
        }

        /// <summary>
        /// Reads the amount of the only bonus row seeded, so no WHERE clause is needed; the result
        /// is converted to decimal to compare with values such as 8.5m.
        /// </summary>
        private static decimal Bono(BaseDatos bd) => Convert.ToDecimal(bd.Valor("SELECT BCL_CANTIDAD FROM BONOCLIENTE"));

        /// <summary>Saves a new visit at 09:30 today; with bonus time, applying the given time.</summary>
        private static int Grabar(IntervencionesService servicio, UnitOfWork uow, decimal? tiempoBono)
        {
            // With these arguments the visit points at the seeded technician, customer, address
            // and type, as the first test checks.
            var inter = servicio.NuevaIntervencion(1, 1, 1, 1, 1, "09:30", 1);
            if (tiempoBono != null)
            {
                // Row 2 of INT_TIEMPOA is the one flagged 'S' as bonus, loaded from the same unit
                // of work the service uses.
                inter.IntTiempoA = uow.Int_TiempoARepositorio.GetById(2);
                inter.TiempoAplicado = tiempoBono.Value;
            }
            // The returned id is what the later lookups and asserts use.
            return servicio.GrabarIntervencion(inter, 1);
        }

        [Fact]
        public void NuevaIntervencionEsUnaCitaSinGrabar()
        {
            using var bd = Sembrar();
            var servicio = new IntervencionesService(bd.Nueva());

            var inter = servicio.NuevaIntervencion(1, 1, 1, 1, 1, "09:30", 1);
            // 9.5 hours after midnight today is the 09:30 that was passed in as text.
            var hora = DateTime.Today.AddHours(9.5);
            // Id 0 marks a visit built in memory only; the INTERVENCION count checked below stays
            // 0.
            Assert.Equal(0, inter.Id);
            Assert.Equal("TEC1", inter.Tecnico.Sh);
            Assert.Equal("Bar Pepe", inter.Cliente.NombreComercial);
            Assert.Equal("C/ Mayor 1", inter.Direccion.Dir);
            Assert.Equal(1, inter.IntTipo.Id);
            Assert.Equal(DateTime.Today, inter.Fecha);
            // All four times start equal to the appointment time.
            Assert.All(new[] { inter.HoraSalida, inter.HoraLlegada, inter.HoraSalidaCliente, inter.HoraRegreso }, h => Assert.Equal(hora, h));
            Assert.Equal(0, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM INTERVENCION")));

            // A value that was not seeded in the second position gives null rather than an
            // exception.
            Assert.Null(servicio.NuevaIntervencion(1, 9, 1, 1, 1, "09:30", 1));
            // A time text that is not a clock time throws FormatException instead of returning
            // null.
            Assert.Throws<FormatException>(() => servicio.NuevaIntervencion(1, 1, 1, 1, 1, "nueve", 1));
        }

        [Fact]
        public void GrabarIntervencionDevuelveElIdYDescuentaElBono()
        {
            using var bd = Sembrar();
            var uow = bd.Nueva();
            var servicio = new IntervencionesService(uow);

            var id = Grabar(servicio, uow, 1.5m);
            // The returned id is the highest ITV_ID, the row just inserted.
            Assert.Equal(Convert.ToInt32(bd.Valor("SELECT MAX(ITV_ID) FROM INTERVENCION")), id);
            // The bonus of 10 loses the 1.5 applied with the bonus time type: 10 - 1.5 = 8.5.
            Assert.Equal(8.5m, Bono(bd));
            // The visit stores the bonus row's id 1 and document type 1.
            Assert.Equal(1, Convert.ToInt32(bd.Valor("SELECT ITV_IDBONOCLIENTE FROM INTERVENCION WHERE ITV_ID = @p0", id)));
            Assert.Equal(1, Convert.ToInt32(bd.Valor("SELECT ITV_TIPODOCUMENTO FROM INTERVENCION WHERE ITV_ID = @p0", id)));
            // Saving the visit adds no customer, address or employee rows for the objects it
            // references; each table still holds its one seeded row.
            Assert.Equal(1, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM CLIENTE")));
            Assert.Equal(1, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM DIRECCION")));
            Assert.Equal(1, Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM EMPLEADO")));

            // Time that is not bonus time leaves the bonus alone.
            var otro = Grabar(servicio, uow, null);
            // Ids are consecutive: the second save gets the next id.
            Assert.Equal(id + 1, otro);
            Assert.Equal(8.5m, Bono(bd));
        }

        [Fact]
        public void ActualizarIntervencionCambiaHorasYKmYAjustaElBono()
        {
            using var bd = Sembrar();
            var uow = bd.Nueva();
            var servicio = new IntervencionesService(uow);
            var id = Grabar(servicio, uow, 1m);
            // 10 - 1 = 9 after saving with 1 unit of bonus time.
            Assert.Equal(9m, Bono(bd));

            // The visit comes back from another unit of work, as a client sends it.
            var copia = new IntervencionesService(bd.Nueva()).ObtenerByIdyIdLocal(id, 1);
            copia.HoraLlegada = DateTime.Today.AddHours(10);
            copia.HoraSalidaCliente = DateTime.Today.AddHours(11);
            copia.Km = 12.5m;
            copia.ObservacionesPublicas = "Revisar\r\ncaldera\nnueva";
            // ActualizarIntervencion returns 1 for the updated row.
            Assert.Equal(1, servicio.ActualizarIntervencion(copia));
            // Both CRLF and lone LF line breaks are stored as Environment.NewLine.
            Assert.Equal(string.Join(Environment.NewLine, "Revisar", "caldera", "nueva"), bd.Valor("SELECT ITV_OBSERVACIONESPUBLICAS FROM INTERVENCION"));
            Assert.Equal(DateTime.Today.AddHours(10), bd.Valor("SELECT ITV_HORALLEGADA FROM INTERVENCION"));
            Assert.Equal(DateTime.Today.AddHours(11), bd.Valor("SELECT ITV_HORASALIDACLIENTE FROM INTERVENCION"));
            Assert.Equal(12.5m, Convert.ToDecimal(bd.Valor("SELECT ITV_KM FROM INTERVENCION")));
            // Changing times, km and notes but not the applied time leaves the bonus at 9.
            Assert.Equal(9m, Bono(bd));

            // 3 applied instead of 1: the bonus goes down by 2; a cleared time stays cleared.
            copia = new IntervencionesService(bd.Nueva()).ObtenerByIdyIdLocal(id, 1);
            copia.TiempoAplicado = 3m;
            copia.HoraSalidaCliente = null;
            Assert.Equal(1, servicio.ActualizarIntervencion(copia));
            // 9 - (3 - 1) = 7: only the difference from the stored applied time is charged.
            Assert.Equal(7m, Bono(bd));
            // A null time is written as a database NULL, which bd.Valor returns as DBNull.Value.
            Assert.Equal(DBNull.Value, bd.Valor("SELECT ITV_HORASALIDACLIENTE FROM INTERVENCION"));
        }

        [Fact]
        public void LecturasDeIntervenciones()
        {
            using var bd = Sembrar();
            var uow = bd.Nueva();
            var servicio = new IntervencionesService(uow);
            var cita = Grabar(servicio, uow, null);
            var hecha = Grabar(servicio, uow, null);
            // The done visit gets an arrival of 10:00 while its other times stay at 09:30, so its
            // four times no longer match.
            bd.Ejecutar("UPDATE INTERVENCION SET ITV_HORALLEGADA = @p0, ITV_OBSERVACIONESPUBLICAS = 'Revisar caldera' WHERE ITV_ID = @p1", DateTime.Today.AddHours(10), hecha);
            // The appointment has all four times moved to 11:00, so they still match one another.
            bd.Ejecutar("UPDATE INTERVENCION SET ITV_OBSERVACIONESPUBLICAS = 'Caldera nueva', ITV_HORASALIDA = @p0, ITV_HORALLEGADA = @p0, "
                + "ITV_HORASALIDACLIENTE = @p0, ITV_HORAREGRESO = @p0 WHERE ITV_ID = @p1", DateTime.Today.AddHours(11), cita);
            // Row 50 has document type 0, technician 2 (not seeded) and no customer, address or
            // times.
            bd.Ejecutar("INSERT INTO INTERVENCION (ITV_ID, ITV_IDLOCAL, ITV_TIPODOCUMENTO, ITV_IDTECNICO, ITV_FECHA) VALUES (50, 1, 0, 2, @p0)", DateTime.Today);

            var lector = new IntervencionesService(bd.Nueva());
            // Reads go through a new unit of work rather than the one that saved the rows.
            var porDocumento = lector.ObtenerIntervencion(hecha, 1);
            Assert.Equal("Bar Pepe", porDocumento.Cliente.NombreComercial);
            // ObtenerIntervencion loads the linked customer and time-applied type; for row 50,
            // with document type 0 and no linked rows, it yields null.
            Assert.Equal("N", porDocumento.IntTiempoA.EsBono);
            Assert.Null(lector.ObtenerIntervencion(50, 1));

            var completa = lector.ObtenerByIdyIdLocal(hecha, 1);
            Assert.Equal("TEC1", completa.Tecnico.Sh);
            Assert.Equal("C/ Mayor 1", completa.Direccion.Dir);
            // The same id with local id 2 matches nothing and gives null.
            Assert.Null(lector.ObtenerByIdyIdLocal(hecha, 2));
            // ObtenerByIdLocal returns row 50, which ObtenerIntervencion did not.
            Assert.Equal(50, lector.ObtenerByIdLocal(50, 1).Id);

            // By start time: the one at 09:30 before the one at 11:00, stored first.
            Assert.Equal(new[] { hecha, cita }, lector.ObtenerIntervenciones(1, DateTime.Today).Select(i => i.Id));
            // A day with no visits gives an empty list, not null.
            Assert.Empty(lector.ObtenerIntervenciones(1, DateTime.Today.AddDays(-1)));
            // ObtenerTodos includes row 50 as well.
            Assert.Equal(3, lector.ObtenerTodos().Count);

            // '%' matches every row and '.' followed by a number looks up that id. Other text
            // matches the public notes regardless of case, so 'caldera' finds both 'Revisar
            // caldera' and 'Caldera nueva'.
            Assert.Equal(3, lector.BusquedaRapida("%").Count);
            Assert.Equal(hecha, lector.BusquedaRapida("." + hecha).Single().Id);
            Assert.Equal(new[] { cita, hecha }, lector.BusquedaRapida("caldera").Select(i => i.Id).OrderBy(i => i));
            // Empty, null and the lone characters *, ?, ; and . are refused with null rather than
            // an empty list.
            foreach (var filtro in new[] { "", null, "*", "?", ";", "." })
                Assert.Null(lector.BusquedaRapida(filtro));

            // Appointments: the visits with no time logged (row 50 has none at all).
            Assert.Equal(new[] { cita, 50 }, lector.BusquedaRapidaCitas("%").Select(i => i.Id).OrderBy(i => i));
            // The done visit also mentions caldera but is left out because its times were logged.
            Assert.Equal(cita, lector.BusquedaRapidaCitas("caldera").Single().Id);
            // A lookup by id still returns the done visit, so the appointment rule does not apply
            // to '.' searches.
            Assert.Equal(hecha, lector.BusquedaRapidaCitas("." + hecha).Single().Id);
            // '*' and null are refused here too.
            Assert.Null(lector.BusquedaRapidaCitas("*"));
            Assert.Null(lector.BusquedaRapidaCitas(null));
        }

        [Fact]
        public void ModosYTiposEnLaBaseDadaTodos()
        {
            using var bd = Sembrar();
            bd.Ejecutar("INSERT INTO INTMODO (ITM_ID) VALUES (1)");
            bd.Ejecutar("INSERT INTO INTMODO (ITM_ID) VALUES (2)");
            // This connection string differs only in the 'test_' part, and the services are built
            // on it, so the test shows that ObtenerTodos reads from the connection string it is
            // given.
            var otra = bd.Cadena.Replace("test_", "ninguna_");

            Assert.Equal(new[] { 1, 2 }, new IntModoService(new UnitOfWork(otra)).ObtenerTodos(bd.Cadena).Select(m => m.Id).OrderBy(i => i));
            // Both seeded modes come back, and only type 1 was seeded in INTTIPO.
            Assert.Equal(new[] { 1 }, new IntTiposService(new UnitOfWork(otra)).ObtenerTodos(bd.Cadena).Select(t => t.Id));
        }
    }
}
