/*
 * Holds one agenda entry row; HoraFin is nullable so an entry may have no end time, while the
 * start date and hour are always set.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>An agenda entry; TipoDocumento 0 is a note.</summary>
    [Tabla("AGENDA", "AGD", ConIdLocal = true)]
    public class Agenda
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int TipoDocumento { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime HoraInicio { get; set; }
        public DateTime? HoraFin { get; set; }
        public string Descripcion { get; set; }
    }
}
