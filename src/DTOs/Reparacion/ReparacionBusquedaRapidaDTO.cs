/*
 * A quick-search row whose header fields are all display text except the two dates.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Reparacion
{
    public class ReparacionBusquedaRapidaDTO
    {
        // Propiedades de encabezado
        public DateTime? Fecha { get; set; }
        /// <summary>
        /// Not nullable, unlike Fecha, so a row that never sets it holds DateTime.MinValue.
        /// </summary>
        public DateTime FechaEntrega { get; set; }
        public string Vendedor { get; set; }
        public string Tecnico { get; set; }
        public string Cliente { get; set; }
        public string Direccion { get; set; }
        public string Obra { get; set; }
        /// <summary>
        /// Text, not a bool, so it carries whatever value the filling query gives it.
        /// </summary>
        public string Cerrado { get; set; }
        public string Observaciones { get; set; }

        // Propiedades adicionales para control y correlación con la entidad
        public int Id { get; set; }
        public int IdLocal { get; set; }
    }
}
