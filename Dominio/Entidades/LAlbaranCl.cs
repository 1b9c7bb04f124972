/*
 * A delivery-note line, built by FacturaCl.AddArticulo or AddComentario and matched on deletion by
 * Id together with IdLocal.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A line of a customer delivery note; comment lines carry no amounts.</summary>
    [Tabla("LALBARANCL", "LAC", ConIdLocal = true)]
    public class LAlbaranCl
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdAlbaranCl { get; set; }
        /// <summary>
        /// FacturaCl sets this to the highest existing number plus one, or 1 when the note is
        /// empty, so deleting number 2 of 1, 2, 3 gives the next line number 4.
        /// </summary>
        public int Linea { get; set; }
        public int IdArticulo { get; set; }
        public Articulo Articulo { get; set; }
        public string Concepto { get; set; }
        public string EsLineaComentario { get; set; } = "N";
        public int IdLocalOrigen { get; set; }
        public int IdVendedor { get; set; }
        public int IdTallaje { get; set; }
        public int IdLTallaje { get; set; }
        public int IdColor { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadImpresa { get; set; }
        public decimal Precio { get; set; }
        public decimal TasaDto { get; set; }
        /// <summary>
        /// 0 when the article has no VAT type; TasaIva is then 0 too.
        /// </summary>
        public int IdIvaTasa { get; set; }
        public IvaTasa IvaTasa { get; set; }
        public decimal TasaIva { get; set; }
        /// <summary>
        /// Quantity times price rounded to 2 decimals, e.g. 2 × 1.25 = 2.50; comment lines leave it
        /// at 0.
        /// </summary>
        public decimal Importe { get; set; }
        public decimal Upc { get; set; }

        /// <summary>What has not gone to the kitchen yet.</summary>
        public decimal CantidadAImprimir => Cantidad - CantidadImpresa;
    }
}
