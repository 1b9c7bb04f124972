namespace VeltaVik.GarlaTo.Dominio.Especificacion.Cobros
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The payment received whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Cobro>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Cobro, bool>> SatisfiedBy()
        {
            return c => c.Id == _codigo;
        }
    }
}
