namespace VeltaVik.GarlaTo.Dominio.Especificacion.LAlbaranesPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier delivery note line whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<LAlbaranPr>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<LAlbaranPr, bool>> SatisfiedBy()
        {
            return l => l.Id == _codigo;
        }
    }
}
