/*
 * Filters supplier order lines by a Concepto substring, as an expression tree for a query.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LPedidosPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier order lines whose concept, upper-cased, contains the given text.</summary>
    public class NombreLPedidoPrContieneSpecification : Specification<LPedidoPr>
    {
        private readonly string _texto;

        public NombreLPedidoPrContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LPedidoPr, bool>> SatisfiedBy()
        {
            // Only Concepto is upper-cased, so the text must be upper case: "TUBO" finds "tubo
            // 20mm".
            return l => l.Concepto != null && l.Concepto.ToUpper().Contains(_texto);
        }
    }
}
