/*
 * Plain mapped record of a supplier invoice, keyed by Id and IdLocal together because ConIdLocal
 * is set.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A supplier invoice, known to the supplier by its own number.</summary>
    [Tabla("FACTURAPR", "FPR", ConIdLocal = true)]
    public class FacturaPr
    {
        public int Id { get; set; }
        /// <summary>
        /// Second half of the key; an insert that leaves it 0 gets it from the database.
        /// </summary>
        public int IdLocal { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string NumeroFacturaProveedor { get; set; }
        public DateTime? Fecha { get; set; }
        public int IdProveedor { get; set; }
        public decimal TotalBase { get; set; }
        public decimal Importe { get; set; }
    }
}
