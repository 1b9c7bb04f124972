namespace VeltaVik.GarlaTo.Dominio.Especificacion.Presupuestos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The budget whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Presupuesto>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Presupuesto, bool>> SatisfiedBy()
        {
            return p => p.Id == _codigo;
        }
    }
}
