/*
 * Holds a repair as a plain data object mapped to REPARACION with prefix REP and ConIdLocal set.
 * Customer, delivery address and work each come as two numbers plus an object, while technician
 * and seller have one number and an object each.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A repair for a customer, open while Cerrado is 'N'; IdTecnico 0: unassigned.</summary>
    [Tabla("REPARACION", "REP", ConIdLocal = true)]
    public class Reparacion
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdLocalOrigen { get; set; }
        public DateTime? Fecha { get; set; }
        public DateTime FechaEntrega { get; set; }
        public DateTime FechaAlta { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public Cliente Cliente { get; set; }
        public int IdDireccionEnvio { get; set; }
        public int IdLocalDireccionEnvio { get; set; }
        public Direccion DireccionEnvio { get; set; }
        public int IdTecnico { get; set; }
        public Empleado Tecnico { get; set; }
        public int IdVendedor { get; set; }
        public Empleado Vendedor { get; set; }
        public int IdObra { get; set; }
        public int IdLocalObra { get; set; }
        public Obra Obra { get; set; }
        public int IdModo { get; set; }
        public int IdTipo { get; set; }
        /// <summary>
        /// Cerrado is a one-letter text flag, not a bool; a new repair starts as "N", open, until
        /// code sets another value.
        /// </summary>
        public string Cerrado { get; set; } = "N";
        public string Observaciones { get; set; }
    }
}
