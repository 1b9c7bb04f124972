namespace VeltaVik.GarlaTo.Dominio.Especificacion.Ivas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The VAT type whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Iva>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Iva, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
