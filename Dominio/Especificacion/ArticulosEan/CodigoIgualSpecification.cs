namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosEan
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article barcode whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<ArticuloEan>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<ArticuloEan, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
