using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.FacturaCl
{
    /// <summary>Flat row for the quick search of customer invoices: the header fields of an order's row that an invoice has.</summary>
    public class FacturaClBusquedaRapidaDTO
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public DateTime? Fecha { get; set; }
        public decimal TotalBase { get; set; }
        public decimal Cuota { get; set; }
        public decimal Total { get; set; }
        public string Obra { get; set; }
    }
}
