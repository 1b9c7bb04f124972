/*
 * Builds a search filter for supplier orders that matches when either of two upper-cased fields
 * contains the search text as passed.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.PedidosPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier orders whose visible code or supplier's number, upper-cased, contains the given text.</summary>
    public class NombrePedidoPrContieneSpecification : Specification<PedidoPr>
    {
        private readonly string _texto;

        public NombrePedidoPrContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<PedidoPr, bool>> SatisfiedBy()
        {
            // Separate null tests let an order with no visible code still match on its supplier
            // number, and the reverse.
            return p => (p.CodigoVisualizacion != null && p.CodigoVisualizacion.ToUpper().Contains(_texto))
                || (p.NumeroPedidoProveedor != null && p.NumeroPedidoProveedor.ToUpper().Contains(_texto));
        }
    }
}
