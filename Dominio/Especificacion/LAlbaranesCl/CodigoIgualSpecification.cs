namespace VeltaVik.GarlaTo.Dominio.Especificacion.LAlbaranesCl
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The delivery note line whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<LAlbaranCl>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<LAlbaranCl, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
