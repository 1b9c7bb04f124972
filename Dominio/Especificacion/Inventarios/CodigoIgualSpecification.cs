namespace VeltaVik.GarlaTo.Dominio.Especificacion.Inventarios
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock count whose code, as shown to the user, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<Inventario>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<Inventario, bool>> SatisfiedBy()
        {
            return d => d.CodigoVisualizacion == _codigo;
        }
    }
}
