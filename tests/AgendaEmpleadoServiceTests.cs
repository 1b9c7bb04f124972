/*
 * Exercises AgendaEmpleadoService on a fresh database per test: which of a technician's notes fall
 * on a day, and adding, reading, changing and deleting one note. Reads go through a second service
 * built from its own bd.Nueva(), so each check sees what the first service stored.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class AgendaEmpleadoServiceTests
    {
        /// <summary>
        /// Builds an employee note whose agenda starts at inicio and ends an hour later, registered
        /// on the start's date.
        /// </summary>
        private static AgendaEmpleado Nota(int idEmpleado, int tipoDocumento, DateTime inicio, string descripcion)
        {
            return new AgendaEmpleado
            {
                IdEmpleado = idEmpleado,
                FechaAlta = inicio.Date,
                Agenda = new Agenda { TipoDocumento = tipoDocumento, FechaInicio = inicio, HoraInicio = inicio, HoraFin = inicio.AddHours(1), Descripcion = descripcion }
            };
        }

        [Fact]
        public void NotasDelTecnicoParaUnDia()
        {
            using var bd = new BaseDatos();
            var servicio = new AgendaEmpleadoService(bd.Nueva());
            var dia = new DateTime(2026, 3, 5);
            // Midnight and 18:30 lie inside the day; the next midnight, the second before
            // midnight, document type 1 and technician 8 each miss one condition.
            servicio.NuevaNota(Nota(7, 0, dia, "medianoche"));
            servicio.NuevaNota(Nota(7, 0, dia.AddHours(18.5), "tarde"));
            servicio.NuevaNota(Nota(7, 0, dia.AddDays(1), "día siguiente"));
            servicio.NuevaNota(Nota(7, 0, dia.AddSeconds(-1), "día anterior"));
            servicio.NuevaNota(Nota(7, 1, dia.AddHours(9), "otro documento"));
            servicio.NuevaNota(Nota(8, 0, dia.AddHours(9), "otro técnico"));

            // Asking at 15:00 still returns the 18:30 note, so only the date of the moment counts.
            var notas = new AgendaEmpleadoService(bd.Nueva()).ObtenerPorTecnicoFecha(7, dia.AddHours(15));
            Assert.Equal(new[] { "medianoche", "tarde" }, notas.Select(n => n.Agenda.Descripcion).OrderBy(d => d));
        }

        [Fact]
        public void AnadirLeerCambiarYBorrarUnaNota()
        {
            using var bd = new BaseDatos();
            var dia = new DateTime(2026, 3, 5, 10, 0, 0);
            // A row already present for employee 9 makes the new note take Id 2 with IdLocal 1.
            bd.Ejecutar("INSERT INTO AGENDAEMPLEADO (AGM_IDLOCAL, AGM_IDEMPLEADO) VALUES (1, 9)");
            var servicio = new AgendaEmpleadoService(bd.Nueva());

            var nueva = servicio.NuevaNota(Nota(7, 0, dia, "Llamar al cliente"));
            Assert.Equal((2, 1), (nueva.Id, nueva.IdLocal));
            Assert.Equal("Llamar al cliente", bd.Valor("SELECT AGD_DESCRIPCION FROM AGENDA JOIN AGENDAEMPLEADO ON AGD_ID = AGM_IDAGENDA AND AGD_IDLOCAL = AGM_IDLOCALAGENDA WHERE AGM_ID = 2 AND AGM_IDEMPLEADO = 7"));

            var otro = new AgendaEmpleadoService(bd.Nueva());
            var nota = otro.ObtenerNota(nueva.Id, nueva.IdLocal);
            Assert.Equal(("Llamar al cliente", dia), (nota.Agenda.Descripcion, nota.Agenda.FechaInicio));
            // Same Id with IdLocal 2 finds nothing, so the lookup needs both keys.
            Assert.Null(otro.ObtenerNota(nueva.Id, 2));

            nota.Agenda.Descripcion = "Llamar por la tarde";
            nota.FechaAlta = dia.AddDays(1);
            // One update carries both the agenda's new description and the note's new FechaAlta.
            otro.ActualizarNota(nota);
            Assert.Equal("Llamar por la tarde", bd.Valor("SELECT AGD_DESCRIPCION FROM AGENDA WHERE AGD_ID = @p0", nota.IdAgenda));
            Assert.Equal(dia.AddDays(1), bd.Valor("SELECT AGM_FECHAALTA FROM AGENDAEMPLEADO WHERE AGM_ID = 2"));

            otro.BorrarNota(nueva.Id, nueva.IdLocal);
            // A sum of 9 means only employee 9's row remains; with the note still there it would
            // be 9 + 7 = 16.
            Assert.Equal(9, Convert.ToInt32(bd.Valor("SELECT SUM(AGM_IDEMPLEADO) FROM AGENDAEMPLEADO")));
        }
    }
}
