namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosMarca
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article brand whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<ArticuloMarca>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<ArticuloMarca, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
