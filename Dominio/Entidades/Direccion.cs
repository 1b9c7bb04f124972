/*
 * Holds an address row for an owner identified by TipoPropietario together with IdPropietario and
 * IdLocalPropietario, the pair through which Cliente loads its addresses.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>An address of an owner (TipoPropietario 0: a customer).</summary>
    [Tabla("DIRECCION", "DIR", ConIdLocal = true)]
    public class Direccion
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int TipoPropietario { get; set; }
        public int IdPropietario { get; set; }
        public int IdLocalPropietario { get; set; }
        /// <summary>
        /// The Column attribute maps Dir to a column whose name differs from the property's.
        /// </summary>
        [Column("DIR_DIRECCION")]
        public string Dir { get; set; }
        public string Cp { get; set; }
        public string Poblacion { get; set; }
        public string Telefono1 { get; set; }
        public int IdProvincia { get; set; }
        public Provincia Provincia { get; set; }
        public int IdZona { get; set; }
        /// <summary>
        /// These flags default to "N" on a new address.
        /// </summary>
        public string EsDeEnvio { get; set; } = "N";
        public string EsDeEnvioFcl { get; set; } = "N";
        public string EsDefecto { get; set; } = "N";
        public string IdentificadorWeb { get; set; }
    }
}
