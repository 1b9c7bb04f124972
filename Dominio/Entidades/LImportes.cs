namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>The VAT breakdown row of a document for one rate (TipoDocumento says which document).</summary>
    [Tabla("LIMPORTES", "LIM")]
    public class LImportes
    {
        public int Id { get; set; }
        public int IdDocumento { get; set; }
        public int IdLocalDocumento { get; set; }
        public int TipoDocumento { get; set; }
        public DateTime FechaDocumento { get; set; }
        public int IdIva { get; set; }
        public decimal TasaIva { get; set; }
        public decimal TasaDto { get; set; }
        public decimal Base { get; set; }
        public decimal Cuota { get; set; }
        public string TieneRecargo { get; set; } = "N";
    }
}
