/*
 * Mixes plain text fields with whole Local and GrupoPermisos entities, keeps IdLocal and IdPais as
 * plain ids next to them, and gives the country only by its name, NombrePais.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.Empleado
{
    using Dominio.Entidades;

    /// <summary>An employee as the quick search lists it, with its local, group and country name.</summary>
    public class EmpleadoBusquedaRapidaDTO
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Sh { get; set; }
        /// <summary>
        /// An entity reference, set apart from IdLocal, so the two are not kept in step by this
        /// class.
        /// </summary>
        public Local Local { get; set; }
        public GrupoPermisos Grupo { get; set; }
        public string Direccion { get; set; }
        public string Nif { get; set; }
        public string Poblacion { get; set; }
        public string Provincia { get; set; }
        public string Telefono1 { get; set; }
        public string Telefono2 { get; set; }
        public string Cargo { get; set; }
        public int IdLocal { get; set; }
        public int IdPais { get; set; }
        public string Cp { get; set; }
        public string NombrePais { get; set; }
    }
}
