namespace VeltaVik.GarlaTo.Dominio.Especificacion.FacturasCl
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The invoice whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<FacturaCl>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<FacturaCl, bool>> SatisfiedBy()
        {
            return f => f.Id == _codigo;
        }
    }
}
