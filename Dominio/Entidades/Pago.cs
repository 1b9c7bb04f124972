/*
 * A payment: amount, a due date that may be null, and the employee who created it, kept as an Id
 * and as a loaded object.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A payment made, with its due date.</summary>
    [Tabla("PAGO", "PAG", ConIdLocal = true)]
    public class Pago
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public DateTime? FechaVencimiento { get; set; }
        public decimal Importe { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
    }
}
