/*
 * A supplier delivery-note line with article, quantity, price, discount and VAT rates, amount, and
 * who created and last changed it, with when.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A line of a supplier delivery note.</summary>
    [Tabla("LALBARANPR", "LAP", ConIdLocal = true)]
    public class LAlbaranPr
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdAlbaranPr { get; set; }
        /// <summary>
        /// The header is found by IdAlbaranPr together with this line's own IdLocal, so a line and
        /// its note share a local.
        /// </summary>
        [Clave("IdAlbaranPr", "IdLocal")]
        public AlbaranPr AlbaranPr { get; set; }
        public int IdArticulo { get; set; }
        public Articulo Articulo { get; set; }
        public string Concepto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal TasaDto { get; set; }
        public decimal TasaIva { get; set; }
        public decimal Importe { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
        public int IdModificador { get; set; }
        public Empleado Modificador { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
    }
}
