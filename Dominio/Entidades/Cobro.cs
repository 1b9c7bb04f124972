/*
 * Holds a received payment row with the customer key pair, due date, amount and payment kinds.
 * Creador is the navigation next to IdCreador, and FechaVencimiento may be null.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A payment received from a customer, with its due date.</summary>
    [Tabla("COBRO", "COB", ConIdLocal = true)]
    public class Cobro
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public DateTime? FechaVencimiento { get; set; }
        public decimal Importe { get; set; }
        public int IdFormaPago { get; set; }
        public int IdModoPago { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
    }
}
