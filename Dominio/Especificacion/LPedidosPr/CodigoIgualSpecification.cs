namespace VeltaVik.GarlaTo.Dominio.Especificacion.LPedidosPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier order line whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<LPedidoPr>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<LPedidoPr, bool>> SatisfiedBy()
        {
            return l => l.Id == _codigo;
        }
    }
}
