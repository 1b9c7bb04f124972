/*
 * Builds an exact-match filter for stock adjustments on their upper-cased CodigoVisualizacion; the
 * search text is compared unchanged.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Regularizaciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock adjustment whose code, upper-cased, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<Regularizacion>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<Regularizacion, bool>> SatisfiedBy()
        {
            // Equality, not containment: a partial code finds nothing, and null codes are excluded
            // first.
            return a => a.CodigoVisualizacion != null && a.CodigoVisualizacion.ToUpper() == _codigo;
        }
    }
}
