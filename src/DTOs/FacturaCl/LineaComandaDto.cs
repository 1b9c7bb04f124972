namespace VeltaVik.GarlaTo.Servicios.DTOs.FacturaCl
{
    /// <summary>A line of a table's order, with what has gone to the kitchen and its lot ("" and 0 when none).</summary>
    public class LineaComandaDto
    {
        public int IdLinea { get; set; }
        public int IdLocalLinea { get; set; }
        public string Nombre { get; set; }
        public decimal Cantidad { get; set; }
        public decimal Precio { get; set; }
        public decimal Total { get; set; }
        public decimal CantidadImpresa { get; set; }
        public string Lote { get; set; }
        public int idLote { get; set; }
        public int idLocalLote { get; set; }
    }
}
