/*
 * An employee row: personal and contact data, the local it belongs to and a permission group, each
 * kept both as an Id and as a loaded object. FacturaCl copies Id into IdVendedor and uses 0 when
 * no seller is given.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>An employee: seller, technician or user of the program.</summary>
    [Tabla("EMPLEADO", "EMP")]
    public class Empleado
    {
        public int Id { get; set; }
        public string Sh { get; set; }
        public string Nombre { get; set; }
        public string Direccion { get; set; }
        public string Nif { get; set; }
        public string Poblacion { get; set; }
        public string Provincia { get; set; }
        public string Telefono1 { get; set; }
        public string Telefono2 { get; set; }
        public string Cargo { get; set; }
        public string CodPostal { get; set; }
        public int IdPais { get; set; }
        /// <summary>
        /// S/N flag stored as text; a new instance starts as "N".
        /// </summary>
        public string EstaActivo { get; set; } = "N";
        public int IdLocal { get; set; }
        public Local Local { get; set; }
        public string Clave { get; set; }
        public string EanTarjeta { get; set; }
        public int IdGrupo { get; set; }
        public GrupoPermisos Grupo { get; set; }
    }
}
