/*
 * Builds an exact-match filter for stock transfers: the upper-cased CodigoVisualizacion must equal
 * the search text, which is not converted and so must be upper case.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Traspasos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock transfer whose code, upper-cased, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<Traspaso>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<Traspaso, bool>> SatisfiedBy()
        {
            return a => a.CodigoVisualizacion != null && a.CodigoVisualizacion.ToUpper() == _codigo;
        }
    }
}
