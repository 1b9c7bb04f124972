namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>A line of a supplier order; CantidadPendiente is what is still to be received.</summary>
    [Tabla("LPEDIDOPR", "LPP", ConIdLocal = true)]
    public class LPedidoPr
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdPedidoPr { get; set; }
        [Clave("IdPedidoPr", "IdLocal")]
        public PedidoPr PedidoPr { get; set; }
        public int IdArticulo { get; set; }
        public Articulo Articulo { get; set; }
        public int IdProveedor { get; set; }
        public string Concepto { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadPendiente { get; set; }
        public decimal Precio { get; set; }
        public decimal TasaDto { get; set; }
        public decimal TasaIva { get; set; }
        public decimal Importe { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
        public int IdModificador { get; set; }
        public Empleado Modificador { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
        /// <summary>The supplier's row for the line's article, looked up by the order's reading.</summary>
        [NotMapped]
        public ArticuloProveedor ArticuloProveedor { get; set; }
    }
}
