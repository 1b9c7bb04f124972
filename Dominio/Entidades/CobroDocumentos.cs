namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>Links a payment received to a document (TipoDocumento says which kind).</summary>
    [Tabla("COBRODOCUMENTOS", "CDO")]
    public class CobroDocumentos
    {
        public int Id { get; set; }
        public int IdCobro { get; set; }
        public int IdLocalCobro { get; set; }
        public int TipoDocumento { get; set; }
        public int IdDocumento { get; set; }
        public int IdLocalDocumento { get; set; }
        public decimal Importe { get; set; }
    }
}
