/*
 * Builds an exact-match filter for supplier orders: the upper-cased CodigoVisualizacion must equal
 * the search text, so callers pass the code already in upper case.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.PedidosPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier order whose visible code, upper-cased, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<PedidoPr>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<PedidoPr, bool>> SatisfiedBy()
        {
            // A null code is excluded before ToUpper runs.
            return p => p.CodigoVisualizacion != null && p.CodigoVisualizacion.ToUpper() == _codigo;
        }
    }
}
