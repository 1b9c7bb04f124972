/*
 * Filters kinds of expense by a substring of their name, as a translatable expression tree.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Gastos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The kinds of expense whose name, upper-cased, contains the given text.</summary>
    public class NombreGastoContieneSpecification : Specification<Gasto>
    {
        private readonly string _texto;

        public NombreGastoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Gasto, bool>> SatisfiedBy()
        {
            // A null name fails the guard, and an empty text matches every non-null name.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
