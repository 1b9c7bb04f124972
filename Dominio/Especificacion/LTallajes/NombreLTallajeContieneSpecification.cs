/*
 * Filters sizes by a substring of their name, returned as an expression tree.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LTallajes
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The sizes whose name, upper-cased, contains the given text.</summary>
    public class NombreLTallajeContieneSpecification : Specification<LTallaje>
    {
        private readonly string _texto;

        public NombreLTallajeContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LTallaje, bool>> SatisfiedBy()
        {
            // A null name fails the guard, and the text must already be upper case, so "XL" finds
            // "xl".
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
