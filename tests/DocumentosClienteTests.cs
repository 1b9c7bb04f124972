/*
 * Seeds one shared database with two employees, one work and, for each of three creators, one
 * delivery note, payment received, payment made and booking, then checks listing and quick search
 * of each. The third creator id is 0 and matches no employee, which shows that searches keep
 * documents whose creator is missing. Searches match the creator's full name while showing the
 * short code.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>Delivery notes, payments received and made, bookings and their lines.</summary>
    public class DocumentosClienteTests : IClassFixture<BaseDatos>
    {
        private readonly BaseDatos _bd;

        public DocumentosClienteTests(BaseDatos bd)
        {
            _bd = bd;
            // xUnit makes a new instance per test but reuses the fixture, so seeding runs only
            // while no employee exists.
            if (Convert.ToInt32(bd.Valor("SELECT COUNT(*) FROM EMPLEADO")) > 0)
                return;
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_NOMBRE, EMP_SH) VALUES ('Lucía Gómez', 'LG')");
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_NOMBRE, EMP_SH) VALUES ('Pedro Ruiz', 'PR')");
            bd.Ejecutar("INSERT INTO OBRA (OBR_NOMBRE) VALUES ('Mesa 4')");
            // Ids follow creation order: document 1 of each kind is created by employee 1,
            // document 2 by employee 2 and document 3 by id 0, which has no employee.
            foreach (var creador in new[] { 1, 2, 0 })
            {
                bd.Ejecutar("INSERT INTO ALBARANCL (ACL_IDCREADOR, ACL_IDOBRA, ACL_IDLOCALOBRA, ACL_TOTALBASE, ACL_IMPORTE, ACL_FECHA) VALUES (@p0, 1, 1, 100, 121, '2026-02-03')", creador);
                bd.Ejecutar("INSERT INTO COBRO (COB_IDCREADOR, COB_IMPORTE, COB_FECHAVENCIMIENTO) VALUES (@p0, 50, '2026-02-10')", creador);
                bd.Ejecutar("INSERT INTO PAGO (PAG_IDCREADOR, PAG_IMPORTE, PAG_FECHAVENCIMIENTO) VALUES (@p0, 70, '2026-02-11')", creador);
                bd.Ejecutar("INSERT INTO RESERVA (RES_IDCREADOR, RES_IDOBRA, RES_IDLOCALOBRA, RES_FECHA) VALUES (@p0, 1, 1, '2026-02-12')", creador);
            }
            // Both booking lines belong to booking 1, each with quantity 4.
            foreach (var descripcion in new[] { "Menú del día", "Tarta de cumpleaños" })
                bd.Ejecutar("INSERT INTO LRESERVA (LRE_IDRESERVA, LRE_DESCRIPCION, LRE_CANTIDAD) VALUES (1, @p0, 4)", descripcion);
            bd.Ejecutar("INSERT INTO PRESUPUESTO (PRE_IMPORTE) VALUES (10)");
        }

        [Fact]
        public void ObtenerTodosDaCadaDocumento()
        {
            var uow = _bd.Nueva();
            Assert.Single(new PresupuestoService(uow).ObtenerTodos());
            Assert.Equal(new[] { 121m, 121m, 121m }, new AlbaranClService(uow).ObtenerTodos().Select(a => a.Importe));
            Assert.Equal(3, new CobroService(uow).ObtenerTodos().Count(c => c.Importe == 50));
            Assert.Equal(3, new PagoService(uow).ObtenerTodos().Count(p => p.Importe == 70));
            Assert.Equal(3, new ReservaService(uow).ObtenerTodos().Count(r => r.IdObra == 1));
            Assert.Equal(new[] { "Menú del día", "Tarta de cumpleaños" }, new LReservaService(uow).ObtenerTodos().Select(l => l.Descripcion).OrderBy(d => d));
        }

        [Fact]
        public void BusquedaRapidaDeAlbaranesSigueLaConvencion()
        {
            var servicio = new AlbaranClService(_bd.Nueva());
            var albaran = servicio.BusquedaRapida("%").Single(a => a.Id == 1);
            // Cuota is 121 − 100 = 21, and Creador is the employee's short code.
            Assert.Equal(("Mesa 4", "LG", 100m, 21m, 121m, new DateTime(2026, 2, 3)), (albaran.Obra, albaran.Creador, albaran.TotalBase, albaran.Cuota, albaran.Total, albaran.Fecha.Value));
            // "%" gives all three notes, the one whose creator is missing included.
            Assert.Equal(3, servicio.BusquedaRapida("%").Count);
            Assert.Equal(2, servicio.BusquedaRapida(".2").Single().Id);
            // "ruiz" matches the second employee's full name, while Creador shows the short code,
            // so search and projection use different columns.
            Assert.Equal(2, servicio.BusquedaRapida("ruiz").Single().Id);
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
        }

        [Fact]
        public void BusquedaRapidaDeCobrosYPagosSigueLaConvencion()
        {
            var uow = _bd.Nueva();
            var cobros = new CobroService(uow);
            var cobro = cobros.BusquedaRapida(".1").Single();
            Assert.Equal((1, 1, 50m, "LG", new DateTime(2026, 2, 10)), (cobro.Id, cobro.IdLocal, cobro.Total, cobro.Creador, cobro.Fecha.Value));
            Assert.Equal(3, cobros.BusquedaRapida("%").Count);
            Assert.Equal(2, cobros.BusquedaRapida("pedro").Single().Id);
            Assert.Null(cobros.BusquedaRapida("*"));

            var pagos = new PagoService(uow);
            var pago = pagos.BusquedaRapida(".3").Single();
            // Payment 3 has creator 0, so Creador is null, yet the payment is still found.
            Assert.Equal((3, 70m, null, new DateTime(2026, 2, 11)), (pago.Id, pago.Total, pago.Creador, pago.Fecha.Value));
            Assert.Equal(3, pagos.BusquedaRapida("%").Count);
            // "gómez" matches the stored full name of employee 1, with case ignored and the accent
            // kept.
            Assert.Equal(1, pagos.BusquedaRapida("gómez").Single().Id);
            Assert.Null(pagos.BusquedaRapida("."));
        }

        [Fact]
        public void BusquedaDeReservasYSusLineasSigueLaConvencion()
        {
            var uow = _bd.Nueva();
            var reservas = new ReservaService(uow);
            var reserva = reservas.BusquedaRapida(".2").Single();
            Assert.Equal((2, "Mesa 4", "PR", new DateTime(2026, 2, 12)), (reserva.Id, reserva.Obra, reserva.Creador, reserva.Fecha.Value));
            Assert.Equal(3, reservas.BusquedaRapida("%").Count);
            Assert.Equal(1, reservas.BusquedaRapida("lucía").Single().Id);
            Assert.Null(reservas.BusquedaRapida(""));

            var lineas = new LReservaService(uow);
            var linea = lineas.BusquedaLista("tarta").Single();
            Assert.Equal(("Tarta de cumpleaños", 4d, 1, 2, 1), (linea.Concepto, linea.Cant, linea.IdReserva, linea.IdLineas, linea.IdLocalLineas));
            Assert.Equal(2, lineas.BusquedaLista("%").Count);
            Assert.Equal("Menú del día", lineas.BusquedaLista(".1").Single().Concepto);
            // ".9" names no line and gives an empty list, not null.
            Assert.Empty(lineas.BusquedaLista(".9"));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(lineas.BusquedaLista(filtro));
        }
    }
}
