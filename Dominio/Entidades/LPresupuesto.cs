/*
 * A budget line with article, quantities, price, VAT, discount, amount, and size, colour and
 * season keys.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A line of a budget.</summary>
    [Tabla("LPRESUPUESTO", "LPR", ConIdLocal = true)]
    public class LPresupuesto
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdPresupuesto { get; set; }
        public int IdArticulo { get; set; }
        public string Descripcion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadPendiente { get; set; }
        public decimal Precio { get; set; }
        public decimal TasaIva { get; set; }
        /// <summary>
        /// Stored beside TasaIva, so the percentage sits on the line itself as well as being
        /// reachable through the rate key.
        /// </summary>
        public int IdTasaIva { get; set; }
        public decimal TasaDto { get; set; }
        public decimal Importe { get; set; }
        /// <summary>
        /// Size chart and size within it, matching how LTallaje.IdTallaje ties each size to its
        /// chart.
        /// </summary>
        public int IdTallaje { get; set; }
        public int IdLTallaje { get; set; }
        public int IdColor { get; set; }
        public int IdTemporada { get; set; }
    }
}
