/*
 * Tests the repair service's agenda for a technician and its updates, plus the quick searches over
 * repairs, repair lines and parts. Sembrar builds one fixed day D with repairs, visits and notes
 * for two technicians. Agenda renders each result of ObtenerReparaciones as type and id, so whole
 * agendas compare as arrays, where type 0 is a repair, 1 an appointment and 2 a note keyed by its
 * day. Filters 1 to 5 give different selections, traced in the asserts. Writes are checked by
 * reading raw columns back with bd.Valor.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class ReparacionServiceTests
    {
        /// <summary>
        /// D falls on the tenth, so a note on D shows as '2:10' and one on the next day as '2:11'.
        /// </summary>
        private static readonly DateTime D = new DateTime(2026, 3, 10);

        /// <summary>
        /// Local 1 of company 3; customer 1/1 with address 1/1; technicians 1 and 2. Repairs 1-7
        /// (technician, due date, closed, date): 1 (1, D 12:00), 2 (1, D+2), 3 (1, D-3), 4 (1, D-1,
        /// closed), 5 (none, D+1, D-5), 6 (none, D+5, D-2), 7 (2, D). Technician 1's appointments
        /// on D 09:00 and D+1 10:00, a logged visit on D, and notes on D 08:00-08:30 and D+1.
        /// </summary>
        private static BaseDatos Sembrar()
        {
            var bd = new BaseDatos();
            bd.Ejecutar("INSERT INTO LOCAL (LOC_ID, LOC_IDEMPRESA) VALUES (1, 3)");
            bd.Ejecutar("INSERT INTO CLIENTE (CLI_ID, CLI_IDLOCAL, CLI_NOMBRECOMERCIAL, CLI_EMAIL) VALUES (1, 1, 'Bar Pepe', 'pepe@bar.es')");
            bd.Ejecutar("INSERT INTO DIRECCION (DIR_ID, DIR_IDLOCAL, DIR_DIRECCION, DIR_TELEFONO1) VALUES (1, 1, 'C/ Mayor 1', '600100200')");
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_ID, EMP_SH) VALUES (1, 'TEC1')");
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_ID, EMP_SH) VALUES (2, 'TEC2')");
            // Rows are inserted in this order and get ids 1 to 7; technician 0 means no one is
            // assigned.
            foreach (var (tecnico, entrega, cerrado, fecha) in new[] {
                (1, D.AddHours(12), "N", D), (1, D.AddDays(2), "N", D), (1, D.AddDays(-3), "N", D), (1, D.AddDays(-1), "S", D),
                (0, D.AddDays(1), "N", D.AddDays(-5)), (0, D.AddDays(5), "N", D.AddDays(-2)), (2, D, "N", D) })
                bd.Ejecutar("INSERT INTO REPARACION (REP_IDLOCALORIGEN, REP_IDCLIENTE, REP_IDLOCALCLIENTE, REP_IDDIRECCIONENVIO, REP_IDLOCALDIRECCIONENVIO, "
                    + "REP_IDTECNICO, REP_FECHAENTREGA, REP_CERRADO, REP_FECHA, REP_FECHAALTA) VALUES (1, 1, 1, 1, 1, @p0, @p1, @p2, @p3, @p3)", tecnico, entrega, cerrado, fecha);
            // Each visit's date is its start time's day. The first two have all four times equal,
            // while the third arrives at 11:00 after leaving at 10:00.
            foreach (var (llegada, hora) in new[] { (D.AddHours(9), D.AddHours(9)), (D.AddDays(1).AddHours(10), D.AddDays(1).AddHours(10)), (D.AddHours(11), D.AddHours(10)) })
                bd.Ejecutar("INSERT INTO INTERVENCION (ITV_IDTECNICO, ITV_IDCLIENTE, ITV_IDLOCALCLIENTE, ITV_IDDIRECCION, ITV_IDLOCALDIRECCION, ITV_FECHA, ITV_FECHAALTA, "
                    + "ITV_HORASALIDA, ITV_HORALLEGADA, ITV_HORASALIDACLIENTE, ITV_HORAREGRESO) VALUES (1, 1, 1, 1, 1, @p0, @p0, @p1, @p2, @p1, @p1)", hora.Date, hora, llegada);
            foreach (var inicio in new[] { D.AddHours(8), D.AddDays(1).AddHours(8) })
            {
                // Each note lasts 30 minutes and is linked to employee 1 through the AGENDA row
                // just inserted, found as MAX(AGD_ID).
                bd.Ejecutar("INSERT INTO AGENDA (AGD_TIPODOCUMENTO, AGD_FECHAINICIO, AGD_HORAINICIO, AGD_HORAFIN, AGD_DESCRIPCION) VALUES (0, @p0, @p0, @p1, 'Llamar')", inicio, inicio.AddMinutes(30));
                bd.Ejecutar("INSERT INTO AGENDAEMPLEADO (AGM_IDEMPLEADO, AGM_FECHAALTA, AGM_IDAGENDA, AGM_IDLOCALAGENDA) "
                    + "VALUES (1, @p0, (SELECT MAX(AGD_ID) FROM AGENDA), 1)", inicio);
            }
            return bd;
        }

        /// <summary>The agenda as "type:id" (id of repair or visit; note date for notes), in the order returned.</summary>
        private static string[] Agenda(ReparacionService servicio, int filtro) =>
            servicio.ObtenerReparaciones(1, D.AddHours(15.5), filtro)
                .Select(r => r.Tipo + ":" + (r.Tipo == 2 ? r.Fecha.Value.Day : r.Id)).ToArray();

        [Fact]
        public void AgendaDelDiaYSiguientes()
        {
            using var bd = Sembrar();
            var servicio = new ReparacionService(bd.Nueva());

            // At 15:30 on D, filter 2 gives today's note, technician 1's 09:00 appointment and
            // repair 1, due at 12:00. Repair 7 belongs to technician 2, and the visit with logged
            // time is not listed.
            var lista = servicio.ObtenerReparaciones(1, D.AddHours(15.5), 2);
            Assert.Equal(new[] { "2:10", "1:1", "0:1" }, lista.Select(r => r.Tipo + ":" + (r.Tipo == 2 ? r.Fecha.Value.Day : r.Id)));
            var rep = lista.Last();
            // A repair row carries its customer's name, email, address and phone.
            Assert.Equal(("Bar Pepe", "pepe@bar.es", "C/ Mayor 1", "600100200"), (rep.NombreCliente, rep.Email, rep.DirCliente, rep.Telefono));
            // IdEmpresa 3 comes from local 1's company.
            Assert.Equal((3, 1, 1, "N"), (rep.IdEmpresa, rep.IdTecnico, rep.IdDocumento, rep.Cerrado));
            // For the appointment, FechaEntrega holds its 09:00 time.
            Assert.Equal(D.AddHours(9), lista[1].FechaEntrega);

            // Filter 1 adds repair 2, due D+2, but not overdue repair 3, closed repair 4 or the
            // unassigned repairs.
            Assert.Equal(new[] { "2:10", "1:1", "0:1", "0:2" }, Agenda(servicio, 1));
            // From the next day: the repairs and that day's appointments and notes.
            Assert.Equal(new[] { "2:11", "1:2", "0:2" }, Agenda(servicio, 3));
        }

        [Fact]
        public void AgendaDeAtrasadasYSinAsignar()
        {
            using var bd = Sembrar();
            var servicio = new ReparacionService(bd.Nueva());

            // Filter 4 lists today's appointment and note, then overdue repair 3; repair 4 is also
            // overdue but closed.
            Assert.Equal(new[] { "1:1", "2:10", "0:3" }, Agenda(servicio, 4));
            // Filter 5 lists the two unassigned repairs after today's agenda, 6 before 5.
            Assert.Equal(new[] { "1:1", "2:10", "0:6", "0:5" }, Agenda(servicio, 5));
            // A filter of 6 gives no list; the call throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => Agenda(servicio, 6));
        }

        [Fact]
        public void LasCitasTraenClienteYDireccionAunqueLasVisitasSeLeyeranAntesONoHayaReparaciones()
        {
            using var bd = Sembrar();
            // Reads the one appointment that filter 2 gives on D and returns its customer fields.
            static (int, string, string, string, string) Cita(ReparacionService servicio)
            {
                var cita = servicio.ObtenerReparaciones(1, D.AddHours(15.5), 2).Single(r => r.Tipo == 1);
                return (cita.IdCliente, cita.NombreCliente, cita.DirCliente, cita.Telefono, cita.Email);
            }
            var esperada = (1, "Bar Pepe", "C/ Mayor 1", "600100200", "pepe@bar.es");

            // The technician's visits read first on the same unit of work.
            var uow = bd.Nueva();
            // The visits are read and discarded only so that they are already loaded in this unit
            // of work.
            new IntervencionesService(uow).ObtenerIntervenciones(1, D);
            Assert.Equal(esperada, Cita(new ReparacionService(uow)));

            // Appointments and no repair at all.
            bd.Ejecutar("DELETE FROM REPARACION");
            // With REPARACION emptied, the appointment is still returned with its customer and
            // address.
            Assert.Equal(esperada, Cita(new ReparacionService(bd.Nueva())));
        }

        [Fact]
        public void ActualizarCerrarYAsignarReparaciones()
        {
            using var bd = Sembrar();
            var servicio = new ReparacionService(bd.Nueva());

            // A listed repair sent back keeps its technician.
            var rep = servicio.ObtenerReparaciones(1, D, 2).Single(r => r.Tipo == 0);
            rep.FechaEntrega = D.AddDays(3);
            rep.Observaciones = "Cambiar\r\nla bomba";
            // Returns 1, the count of updated rows.
            Assert.Equal(1, servicio.ActualizarReparacion(rep));
            Assert.Equal(D.AddDays(3), bd.Valor("SELECT REP_FECHAENTREGA FROM REPARACION WHERE REP_ID = 1"));
            // The CRLF note is stored with Environment.NewLine.
            Assert.Equal("Cambiar" + Environment.NewLine + "la bomba", bd.Valor("SELECT REP_OBSERVACIONES FROM REPARACION WHERE REP_ID = 1"));
            Assert.Equal(1, bd.Valor("SELECT REP_IDTECNICO FROM REPARACION WHERE REP_ID = 1"));
            rep.IdDocumento = 99;
            // An IdDocumento that matches no repair updates nothing and returns 0.
            Assert.Equal(0, servicio.ActualizarReparacion(rep));

            // Closes repair 2 of local 1, setting REP_CERRADO to 'S'; the same id with local 9
            // returns 0.
            Assert.Equal(1, servicio.CerrarReparacion(2, 1, ""));
            Assert.Equal("S", bd.Valor("SELECT REP_CERRADO FROM REPARACION WHERE REP_ID = 2"));
            Assert.Equal(0, servicio.CerrarReparacion(2, 9, ""));

            // Assigns unassigned repair 5 of local 1 to technician 2; an unknown id returns false.
            Assert.True(servicio.AsignarReparacionTecnico(5, 1, 2));
            Assert.Equal(2, bd.Valor("SELECT REP_IDTECNICO FROM REPARACION WHERE REP_ID = 5"));
            Assert.False(servicio.AsignarReparacionTecnico(99, 1, 2));

            // ObtenerTodos returns all seven repairs, open or closed.
            Assert.Equal(7, new ReparacionService(bd.Nueva()).ObtenerTodos().Count);
        }

        [Fact]
        public void BusquedasDeReparacionesYSusLineas()
        {
            using var bd = Sembrar();
            // Repair 1 gets a note to search for and employee 2 as seller.
            bd.Ejecutar("UPDATE REPARACION SET REP_OBSERVACIONES = 'Lavadora no centrifuga', REP_IDVENDEDOR = 2 WHERE REP_ID = 1");
            bd.Ejecutar("INSERT INTO SECCION (SEC_ID, SEC_NOMBRE) VALUES (1, 'Repuestos')");
            bd.Ejecutar("INSERT INTO MARCAS (MAR_ID, MAR_NOMBRE) VALUES (1, 'Bosch')");
            bd.Ejecutar("INSERT INTO ARTICULO (ART_ID, ART_CODARTICULO, ART_DESCRIPCION, ART_IDSECCION, ART_IDMARCA) VALUES (1, 4711, 'Motor lavadora', 1, 1)");
            // The same two lines go into both tables, whose columns differ only in the LRP or LPZ
            // prefix: a full line on repair 1 and one with only a description on repair 7.
            foreach (var tabla in new[] { "LREPARACION", "LPIEZAS" })
            {
                var p = tabla == "LPIEZAS" ? "LPZ" : "LRP";
                bd.Ejecutar($"INSERT INTO {tabla} ({p}_IDLOCAL, {p}_IDREPARACION, {p}_IDARTICULO, {p}_DESCRIPCION, {p}_CANTIDAD, {p}_PRECIO, {p}_TASAIVA, {p}_IMPORTE, {p}_M, {p}_IDCREADOR) "
                    + "VALUES (1, 1, 1, 'Cambio de motor', 2, 60, 21, 120, 1, 2)");
                bd.Ejecutar($"INSERT INTO {tabla} ({p}_IDLOCAL, {p}_IDREPARACION, {p}_DESCRIPCION) VALUES (1, 7, 'Desplazamiento')");
            }
            var uow = bd.Nueva();

            var reparaciones = new ReparacionService(uow);
            var rep = reparaciones.BusquedaRapida(".1").Single();
            // A repair with no work gives an empty Obra, and technician and seller come as
            // employee short codes.
            Assert.Equal(("TEC1", "TEC2", "Bar Pepe", "C/ Mayor 1", "", D.AddHours(12)), (rep.Tecnico, rep.Vendedor, rep.Cliente, rep.Direccion, rep.Obra, rep.FechaEntrega));
            Assert.Equal(7, reparaciones.BusquedaRapida("%").Count);
            // Text search matches the repair's notes.
            Assert.Equal(1, reparaciones.BusquedaRapida("centrifuga").Single().Id);
            // Unassigned repair 5 shows an empty technician, not null.
            Assert.Equal("", reparaciones.BusquedaRapida(".5").Single().Tecnico);
            // The filters refused by the other searches give null here too.
            foreach (var filtro in new[] { "", null, "*", "?", ";", "." })
                Assert.Null(reparaciones.BusquedaRapida(filtro));

            var lineas = new LReparacionService(uow);
            var linea = lineas.BusquedaLista("motor").Single();
            // Code and M come back as text, and the article's section and brand are joined by
            // name.
            Assert.Equal(("4711", "Repuestos", "Bosch", "Motor lavadora", "Cambio de motor", "1"), (linea.Codigo, linea.Seccion, linea.Marca, linea.Articulo, linea.Descripcion, linea.M));
            // Quantity, price, rate and total come back as double.
            Assert.Equal((2.0, 60.0, 21.0, 120.0), (linea.Cant, linea.Precio, linea.Iva, linea.Total));
            // Technician, customer and address come from repair 1, the creator from the line's own
            // creator id 2, and Fecha is the repair's date D.
            Assert.Equal(("TEC1", "TEC2", "Bar Pepe", "C/ Mayor 1", "TEC2", (DateTime?)D), (linea.Tecnico, linea.Vendedor, linea.Cliente, linea.Direccion, linea.Creador, linea.Fecha));
            Assert.Equal("TEC2", lineas.BusquedaLista(".2").Single().Tecnico);
            Assert.Equal(2, lineas.BusquedaLista("%").Count);
            Assert.Null(lineas.BusquedaLista("?"));
            // ObtenerTodos returns both lines.
            Assert.Equal(2, lineas.ObtenerTodos().Count);

            var piezas = new LPiezasService(uow);
            var pieza = piezas.BusquedaLista("motor").Single();
            // Parts read back the same fields as repair lines.
            Assert.Equal((1, "Bar Pepe", "Repuestos", 120.0), (pieza.M, pieza.Cliente, pieza.Seccion, pieza.Total));
            // The part without an article has an empty code.
            Assert.Equal("", piezas.BusquedaLista(".2").Single().Codigo);
            Assert.Equal(2, piezas.BusquedaLista("%").Count);
            Assert.Null(piezas.BusquedaLista(";"));
            Assert.Equal(2, piezas.ObtenerTodos().Count);
        }
    }
}
