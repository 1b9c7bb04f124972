/*
 * Checks AgendaService on notes written straight into AGENDA and AGENDAEMPLEADO: which notes a
 * technician has on a day, and how that day's events split into pending and finished. One day lies
 * in the past and one far in the future, so the split is tested against the clock.
 */
using System;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Tipos;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class AgendaServiceTests
    {
        /// <summary>
        /// Start date and start hour both take inicio; a null fin leaves the note with no end.
        /// </summary>
        private static void Nota(BaseDatos bd, int id, int idEmpleado, int tipoDocumento, DateTime inicio, DateTime? fin, string descripcion)
        {
            bd.Ejecutar("INSERT INTO AGENDA (AGD_ID, AGD_IDLOCAL, AGD_TIPODOCUMENTO, AGD_FECHAINICIO, AGD_HORAINICIO, AGD_HORAFIN, AGD_DESCRIPCION) VALUES (@p0, 1, @p1, @p2, @p2, @p3, @p4)",
                id, tipoDocumento, inicio, fin, descripcion);
            bd.Ejecutar("INSERT INTO AGENDAEMPLEADO (AGM_IDLOCAL, AGM_IDEMPLEADO, AGM_IDAGENDA, AGM_IDLOCALAGENDA) VALUES (1, @p0, @p1, 1)", idEmpleado, id);
        }

        [Fact]
        public void AgendaDelTecnicoParaUnDiaYSusEventosPorFiltro()
        {
            using var bd = new BaseDatos();
            var pasado = new DateTime(2020, 3, 5);
            var futuro = new DateTime(2100, 3, 5);
            Nota(bd, 1, 7, 0, pasado.AddHours(12), pasado.AddHours(13), "hecha");
            Nota(bd, 2, 7, 0, pasado.AddHours(9), null, "sin fin");
            Nota(bd, 3, 7, 0, pasado.AddDays(1), null, "otro día");
            Nota(bd, 4, 8, 0, pasado.AddHours(9), null, "otro técnico");
            Nota(bd, 5, 7, 1, pasado.AddHours(9), null, "otro documento");
            Nota(bd, 6, 7, 0, futuro.AddHours(9), futuro.AddHours(10), "por venir");
            var servicio = new AgendaService(bd.Nueva());

            // Ids 1 and 2 are the only notes of technician 7, document type 0, on that date.
            Assert.Equal(new[] { 1, 2 }, servicio.ObtenerPorTecnicoFecha(7, pasado.AddHours(20)).Select(a => a.Id).OrderBy(i => i));

            var eventos = servicio.ObtenerEventosAgenda(7, pasado, TipoFiltroAgenda.Todos);
            // Order matters here: the 9:00 note comes before the 12:00 one.
            Assert.Equal(new[] { "sin fin", "hecha" }, eventos.Select(e => e.Descripcion));
            Assert.Equal((1, 1, pasado.AddHours(12), pasado.AddHours(13)), (eventos[1].Id, eventos[1].IdLocal, eventos[1].HoraInicio, eventos[1].HoraFin));
            Assert.Equal("sin fin", servicio.ObtenerEventosAgenda(7, pasado, TipoFiltroAgenda.Pendientes).Single().Descripcion);
            Assert.Equal("hecha", servicio.ObtenerEventosAgenda(7, pasado, TipoFiltroAgenda.Finalizados).Single().Descripcion);
            // The 2100 note has an end yet is still pending, so finished means an end already
            // past, not merely an end set.
            Assert.Equal("por venir", servicio.ObtenerEventosAgenda(7, futuro, TipoFiltroAgenda.Pendientes).Single().Descripcion);
            Assert.Empty(servicio.ObtenerEventosAgenda(7, futuro, TipoFiltroAgenda.Finalizados));
        }
    }
}
