/*
 * Builds a filter expression on supplier delivery notes for an exact match of the visible code.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.AlbaranesPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier delivery note whose visible code, upper-cased, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<AlbaranPr>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<AlbaranPr, bool>> SatisfiedBy()
        {
            // Callers pass the text already upper-cased, since only the stored side is converted;
            // notes with no code never match.
            return p => p.CodigoVisualizacion != null && p.CodigoVisualizacion.ToUpper() == _codigo;
        }
    }
}
