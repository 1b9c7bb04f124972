namespace VeltaVik.GarlaTo.Dominio.Especificacion.Articulos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article whose code, CodArticulo, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Articulo>
    {
        private readonly int _codigo;
        private readonly bool _esNumero;

        public CodigoIgualSpecification(string codigo)
        {
            _esNumero = int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Articulo, bool>> SatisfiedBy()
        {
            return a => _esNumero && a.CodArticulo == _codigo;
        }
    }
}
