/*
 * Holds a catalogue section as a plain data object mapped to SECCION with prefix SEC.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A section of the catalogue, with its VAT types and accounts.</summary>
    [Tabla("SECCION", "SEC")]
    public class Seccion
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string NombreFoto { get; set; }
        public DateTime? FechaModificacion { get; set; }
        /// <summary>
        /// Purchase and sale each get their own VAT type and ledger account, each as a number plus
        /// an object that may be left unloaded.
        /// </summary>
        public int IdIvaCompra { get; set; }
        public Iva IvaCompra { get; set; }
        public int IdIvaVenta { get; set; }
        public Iva IvaVenta { get; set; }
        public int IdCuentaContableVentas { get; set; }
        public CuentaContable CuentaContableVentas { get; set; }
        public int IdCuentaContableCompras { get; set; }
        public CuentaContable CuentaContableCompras { get; set; }
    }
}
