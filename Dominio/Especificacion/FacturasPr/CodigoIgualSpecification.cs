namespace VeltaVik.GarlaTo.Dominio.Especificacion.FacturasPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier invoice whose code, as shown to the user, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<FacturaPr>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<FacturaPr, bool>> SatisfiedBy()
        {
            return d => d.CodigoVisualizacion == _codigo;
        }
    }
}
