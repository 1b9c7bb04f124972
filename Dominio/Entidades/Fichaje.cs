/*
 * One clock-in or clock-out of an employee, with the expected and actual times, a grace time, and
 * who created and last changed it.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>An employee's clock-in or clock-out punch; Tipo is an SfcTipoFichaje.</summary>
    [Tabla("FICHAJE", "FIC", ConIdLocal = true)]
    public class Fichaje
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        /// <summary>
        /// Holds the SfcTipoFichaje value as an int: 0 for clock-in, 1 for clock-out.
        /// </summary>
        public int Tipo { get; set; }
        public int TiempoGracia { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime HoraTeorica { get; set; }
        public DateTime HoraReal { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
        public int IdEmpleado { get; set; }
        public int IdLocalEmpleado { get; set; }
        /// <summary>
        /// The absence type's key pair, with the same Id/IdLocal shape as the employee pair above.
        /// </summary>
        public int IdTipoAusencia { get; set; }
        public int IdLocalTipoAusencia { get; set; }
        public int IdCreador { get; set; }
        public int IdModificador { get; set; }
    }
}
