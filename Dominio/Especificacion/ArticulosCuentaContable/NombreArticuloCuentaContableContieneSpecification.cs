/*
 * Builds a filter expression that keeps article accounts by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosCuentaContable
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article accounts whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloCuentaContableContieneSpecification : Specification<ArticuloCuentaContable>
    {
        private readonly string _texto;

        public NombreArticuloCuentaContableContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloCuentaContable, bool>> SatisfiedBy()
        {
            // The null check keeps ToUpper off a missing name when the expression is run in
            // memory; such rows never match, and only an upper-case text can match letters.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
