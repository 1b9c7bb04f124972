/*
 * Holds one row of header fields, line fields, client data and ids as plain auto-properties, so
 * the row can be read without its parent record. Unlike the pedido and albaran row types, it has a
 * single Id and IdLocal pair rather than separate header and line ids.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.LPiezas
{
    public class LPiezasBusquedaRapidaDTO
    {
        // Propiedades de encabezado
        public DateTime? Fecha { get; set; }
        public string Vendedor { get; set; }
        public string Tecnico { get; set; }

        // Detalles (líneas)
        public string Codigo { get; set; }
        public string Seccion { get; set; }
        public string Familia { get; set; }
        public string Subfamilia { get; set; }
        public string Marca { get; set; }
        public string Articulo { get; set; }
        public string Descripcion { get; set; }
        public double Cant { get; set; }
        public double PrecioCompra { get; set; }
        public double Precio { get; set; }
        public double Iva { get; set; }
        public double Dto { get; set; }
        public double Total { get; set; }
        /// <summary>
        /// M is an int here, while LReparacionBusquedaRapidaDTO declares M as a string, so code
        /// that copies between the two must convert it.
        /// </summary>
        public int M { get; set; }

        // Propiedades adicionales
        public string Cliente { get; set; }
        public string Direccion { get; set; }
        
        // Propiedades adicionales para control y correlación con la entidad
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Obra { get; set; }
        public string Creador { get; set; }
        public string Modificador { get; set; }
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaModificacion { get; set; }
    }
}
