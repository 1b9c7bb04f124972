namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>A site of a customer; in the restaurant, a table.</summary>
    [Tabla("OBRA", "OBR", ConIdLocal = true)]
    public class Obra
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Nombre { get; set; }

        /// <summary>The open invoice of the table, when it has one (not stored).</summary>
        [NotMapped]
        public FacturaCl Factura { get; set; }
        [NotMapped]
        public int IdFacturaCl { get; set; }
        [NotMapped]
        public int IdLocalFacturaCl { get; set; }
        [NotMapped]
        public decimal TotalFactura { get; set; }
    }
}
