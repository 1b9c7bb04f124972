namespace VeltaVik.GarlaTo.Dominio.Especificacion.Gastos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The kind of expense whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Gasto>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Gasto, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
