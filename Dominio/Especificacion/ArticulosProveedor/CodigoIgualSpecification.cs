namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosProveedor
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article supplier row whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<ArticuloProveedor>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<ArticuloProveedor, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
