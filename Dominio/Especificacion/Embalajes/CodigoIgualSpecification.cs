namespace VeltaVik.GarlaTo.Dominio.Especificacion.Embalajes
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The packaging whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Embalaje>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Embalaje, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
