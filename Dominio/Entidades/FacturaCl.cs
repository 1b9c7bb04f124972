namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>A customer invoice; a table order is an invoice with one delivery note.</summary>
    [Tabla("FACTURACL", "FCL", ConIdLocal = true)]
    public class FacturaCl
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public DateTime? Fecha { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public Cliente Cliente { get; set; }
        public int IdDireccionEnvio { get; set; }
        public int IdVendedor { get; set; }
        public Empleado Vendedor { get; set; }
        public int IdObra { get; set; }
        public int IdLocalObra { get; set; }
        public Obra Obra { get; set; }
        public int IdLocalOrigen { get; set; }
        public decimal TasaDto { get; set; }
        public decimal TotalBase { get; set; }
        public decimal TotalCuota { get; set; }
        public decimal Importe { get; set; }
        public string EstaCerrado { get; set; } = "N";
        public List<AlbaranCl> ListaAlbaranCl { get; set; } = new List<AlbaranCl>();
    }
}
