/*
 * Holds the data for one article in a quick search as plain settable properties with no logic or
 * validation. It covers identifiers, prices and margin rates, stock quantities, creation and
 * modification dates and users, and classification. Some classification entries are stored as ids
 * and others as text names. Unset values keep their type defaults: zero for numbers, null for
 * strings and DateTime.MinValue for dates.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Articulo
{
    public class ArticuloBusquedaRapidaDTO
    {
        public int Id { get; set; }
        public int CodArticulo { get; set; }
        public string Referencia_Pro { get; set; }
        public string Descripcion { get; set; }
        public string CodigoEan { get; set; }
        /// <summary>
        /// The three prices and three margin rates are stored independently, and nothing here
        /// computes one from another, so whoever fills the object must keep them consistent.
        /// </summary>
        public decimal Pvp { get; set; }
        public decimal Pvp2 { get; set; }
        public decimal Pvp3 { get; set; }
        public decimal Upc { get; set; }
        public decimal PrecioCompra { get; set; }
        public decimal TasaMargen { get; set; }
        public decimal TasaMargen2 { get; set; }
        public decimal TasaMargen3 { get; set; }
        public decimal Comision { get; set; }
        public decimal ImporteExistencias { get; set; }
        public int IdImpuesto { get; set; }
        public string Seccion { get; set; }
        public string Familia { get; set; }
        public string Proveedor { get; set; }
        public int IdMarca { get; set; }
        public int IdTipo { get; set; }
        public int IdCaracteristicasGrupo { get; set; }
        public int IdLocal { get; set; }
        public DateTime FechaModificacion { get; set; }
        public DateTime FechaAlta { get; set; }
        public string Modificador { get; set; }
        public string Creador { get; set; }
        public decimal Disponible { get; set; }
        public decimal DisponibleNeto { get; set; }
        public decimal Pedido { get; set; }
        public decimal Reservado { get; set; }
        public string Subfamilia { get; set; }
        public string Marca { get; set; }
        public string TipoArticulo { get; set; }
        public string CaracteristicasGrupo { get; set; }
    }
}
