/*
 * Filters families by a substring of their name, returned as an expression a query provider can
 * translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Familias
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The families whose name, upper-cased, contains the given text.</summary>
    public class NombreFamiliaContieneSpecification : Specification<Familia>
    {
        private readonly string _texto;

        public NombreFamiliaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Familia, bool>> SatisfiedBy()
        {
            // The null guard keeps ToUpper from running on a missing name, and the text must be
            // upper case to match.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
