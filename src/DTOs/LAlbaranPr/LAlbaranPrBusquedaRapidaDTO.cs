/*
 * A flat row object with no logic that carries header values, line values and the ids of both the
 * header and the line together. A row can therefore be read on its own, without joining back to a
 * parent record.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.LAlbaranPr
{
    public class LAlbaranPrBusquedaRapidaDTO
    {
        // Propiedades de encabezado
        public string TipoDoc { get; set; }
        /// <summary>
        /// Nullable, so a row may have no value here. FechaAlta and FechaModificacion are not
        /// nullable and read as DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime? FechaEntrega { get; set; }

        // Detalles (líneas)
        public string Codigo { get; set; }
        public string Seccion { get; set; }
        public string Familia { get; set; }
        public string Subfamilia { get; set; }
        public string Marca { get; set; }
        public string Articulo { get; set; }
        public string Concepto { get; set; }
        public double Cant { get; set; }
        public double PrecioCompra { get; set; }
        public double Precio { get; set; }
        public double Iva { get; set; } 
        public double Dto { get; set; }        
        /// <summary>
        /// Total is kept as assigned; nothing in this class works it out from Cant, Precio, Dto or
        /// Iva.
        /// </summary>
        public double Total { get; set; }  

        // Propiedades adicionales
        public string Proveedor { get; set; }
        
        // Propiedades adicionales para control y correlación con la entidad
        public int IdAlbaran { get; set; }
        public int IdLocalAlbaran { get; set; }
        public int IdLineas { get; set; }
        public int IdLocalLineas { get; set; }
        public string Creador { get; set; }
        public string Modificador { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
    }
}
