namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>The link of a document line to a lot, with the quantity it moved. TipoDocumento S is a sale line.</summary>
    [Tabla("LOTE_DOCS", "LOD")]
    public class LoteDocs
    {
        public int Id { get; set; }
        public int IdLote { get; set; }
        public int IdLocalLote { get; set; }
        public int IdLDocumento { get; set; }
        public int IdLocalLDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadRecibida { get; set; }
        public int IdCreador { get; set; }
        public int IdModificador { get; set; }
    }
}
