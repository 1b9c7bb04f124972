/*
 * Holds a customer row with its addresses as a mapped collection; each Direccion holds the
 * customer's Id and IdLocal in IdPropietario and IdLocalPropietario.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System.Collections.Generic;

    /// <summary>A customer, with its addresses.</summary>
    [Tabla("CLIENTE", "CLI", ConIdLocal = true)]
    public class Cliente
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Nombre { get; set; }
        public string NombreComercial { get; set; }
        public string Nif { get; set; }
        public string Email { get; set; }
        public string IdentificadorWeb { get; set; }
        public int IdAgente { get; set; }
        public int IdActividad { get; set; }
        public int IdGrupo { get; set; }
        public int IdZona { get; set; }
        [Clave("IdPropietario", "IdLocalPropietario")]
        public List<Direccion> Direcciones { get; set; } = new List<Direccion>();
        /// <summary>
        /// Defaults to "N" on a new customer.
        /// </summary>
        public string TiendaWeb { get; set; } = "N";
    }
}
