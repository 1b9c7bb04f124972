/*
 * An article and quantity to be received against a supplier order, with creator and modifier ids
 * and their dates.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>An article and quantity to receive on a supplier order.</summary>
    [Tabla("PEDIDOARTICULORECIBIR", "PAR", ConIdLocal = true)]
    public class PedidoArticuloRecibir
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        /// <summary>
        /// The order is named by its own Id/IdLocal pair, which may differ from this row's IdLocal.
        /// </summary>
        public int IdPedidoPr { get; set; }
        public int IdLocalPedidoPr { get; set; }
        public int IdArticulo { get; set; }
        public Articulo Articulo { get; set; }
        public decimal Cantidad { get; set; }
        public int IdCreador { get; set; }
        public int IdModificador { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
    }
}
