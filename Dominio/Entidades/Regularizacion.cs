/*
 * Holds a stock adjustment as a plain data object mapped to REGULARIZACION with prefix REG and
 * ConIdLocal set.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A stock adjustment made by an employee in a local.</summary>
    [Tabla("REGULARIZACION", "REG", ConIdLocal = true)]
    public class Regularizacion
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string Motivo { get; set; }
        /// <summary>
        /// Fecha is nullable, so an adjustment can exist without a date.
        /// </summary>
        public DateTime? Fecha { get; set; }
        public int IdEmpleado { get; set; }
        public Empleado Empleado { get; set; }
        public Local Local { get; set; }
    }
}
