namespace VeltaVik.GarlaTo.Dominio.Especificacion.Pagos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The payment made whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Pago>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Pago, bool>> SatisfiedBy()
        {
            return p => p.Id == _codigo;
        }
    }
}
