/*
 * Holds a row that links an employee to an agenda entry; IdAgenda and IdLocalAgenda hold the
 * entry's key, and Agenda is the matching navigation.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>An employee's agenda entry.</summary>
    [Tabla("AGENDAEMPLEADO", "AGM", ConIdLocal = true)]
    public class AgendaEmpleado
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdEmpleado { get; set; }
        public DateTime FechaAlta { get; set; }
        public int IdAgenda { get; set; }
        public int IdLocalAgenda { get; set; }
        public Agenda Agenda { get; set; }
    }
}
