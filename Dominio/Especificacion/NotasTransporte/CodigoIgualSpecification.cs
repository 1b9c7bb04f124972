/*
 * Builds an exact-match filter for transport notes on CodigoVisualizacion, compared after
 * upper-casing only the stored code.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.NotasTransporte
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The transport note whose code, upper-cased, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<NotaTransporte>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<NotaTransporte, bool>> SatisfiedBy()
        {
            // Whole-string equality, not containment: "NT-5" does not match "NT-51", and a
            // lowercase search such as "nt-5" does not match "NT-5".
            return a => a.CodigoVisualizacion != null && a.CodigoVisualizacion.ToUpper() == _codigo;
        }
    }
}
