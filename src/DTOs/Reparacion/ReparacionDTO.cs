/*
 * Gives the customer, the address and the document each as an Id plus IdLocal pair, and gives the
 * customer and address also as display text.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Reparacion
{
    /// <summary>
    /// A row of the technician's agenda: Tipo 0 a repair, 1 an appointment, 2 a note.
    /// </summary>
    public class ReparacionDTO
    {
        public int Id { get; set; }
        public int Tipo { get; set; }
        public DateTime? Fecha { get; set; }
        /// <summary>
        /// Not nullable, unlike Fecha and FechaAlta, so a row that never sets it holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime FechaEntrega { get; set; }
        public string Cerrado { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public string NombreCliente { get; set; }
        public int IdDireccion { get; set; }
        public int IdLocalDireccion { get; set; }
        public string DirCliente { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        public string Observaciones { get; set; }
        public int IdDocumento { get; set; }
        public int IdLocalDocumento { get; set; }
        public int IdEmpresa { get; set; }
        public int IdLocal { get; set; }
        public int IdModo { get; set; }
        public int IdTipo { get; set; }
        public DateTime? FechaAlta { get; set; }
        /// <summary>
        /// A single id, with no IdLocal partner like the other references.
        /// </summary>
        public int IdTecnico { get; set; }
    }
}
