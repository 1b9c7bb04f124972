/*
 * Carries one supplier order as flat header fields: display text such as the supplier's name and
 * CodigoVisualizacion, the numbering by Serie and Numero, creator and modifier names, and the Id
 * and IdLocal pair.
 */
using System;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios.DTOs.PedidoPr
{
    using VeltaVik.GarlaTo.Dominio.Entidades;

    /// <summary>
    /// A supplier order as the quick search and ObtenerPorId give it; Lineas is filled only by ObtenerPorId.
    /// </summary>
    public class PedidoPrBusquedaRapidaDTO
    {
        public string TipoDoc { get; set; }
        public string Proveedor { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string Ref_Ped_Prov { get; set; }
        public DateTime? Fecha { get; set; }
        public DateTime? FechaEntrega { get; set; }
        public int DTrans { get; set; }
        public decimal TotalBase { get; set; }
        public decimal Cuota { get; set; }
        public decimal Total { get; set; }
        public string Obra { get; set; }
        public int Id { get; set; }
        public int IdLocal { get; set; }
        /// <summary>
        /// Not nullable, unlike Fecha and FechaEntrega, so a row that never sets it holds
        /// DateTime.MinValue; the same holds for FechaModificacion.
        /// </summary>
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
        public int Numero { get; set; }
        public string Serie { get; set; }
        public string Empresa { get; set; }
        public string Creador { get; set; }
        public string Modificador { get; set; }
        public string Recepcion { get; set; }
        /// <summary>
        /// The supplier's id, kept beside Proveedor, which is only text.
        /// </summary>
        public int IdProveedor { get; set; }
        /// <summary>
        /// Holds LPedidoPr domain entities rather than a DTO type.
        /// </summary>
        public List<LPedidoPr> Lineas { get; set; }
    }
}
