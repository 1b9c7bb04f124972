/*
 * Filters supplier delivery note lines by a substring of Concepto, returned as a translatable
 * expression.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LAlbaranesPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier delivery note lines whose concept, upper-cased, contains the given text.</summary>
    public class NombreLAlbaranPrContieneSpecification : Specification<LAlbaranPr>
    {
        private readonly string _texto;

        public NombreLAlbaranPrContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LAlbaranPr, bool>> SatisfiedBy()
        {
            // A null Concepto short-circuits to false, and an empty text matches every line whose
            // Concepto is set.
            return l => l.Concepto != null && l.Concepto.ToUpper().Contains(_texto);
        }
    }
}
