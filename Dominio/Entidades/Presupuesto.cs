/*
 * Holds a customer budget as a plain data object mapped to PRESUPUESTO with prefix PRE and
 * ConIdLocal set.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A budget (quote) of a customer; EsWeb "S" marks one imported from a web order.</summary>
    [Tabla("PRESUPUESTO", "PRE", ConIdLocal = true)]
    public class Presupuesto
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public DateTime? Fecha { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public int IdDireccionEnvio { get; set; }
        public int IdPedidoWeb { get; set; }
        public decimal TotalBase { get; set; }
        public decimal TotalDto { get; set; }
        public decimal Importe { get; set; }
        public decimal Portes { get; set; }
        public string Observaciones { get; set; }
        /// <summary>
        /// EsWeb is a one-letter text flag, not a bool; a new budget starts as "N" and keeps it
        /// until some code sets another value.
        /// </summary>
        public string EsWeb { get; set; } = "N";
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
    }
}
