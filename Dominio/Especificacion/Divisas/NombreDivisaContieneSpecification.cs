/*
 * Filters currencies by a name substring, as an expression rather than a compiled delegate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Divisas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The currencies whose name, upper-cased, contains the given text.</summary>
    public class NombreDivisaContieneSpecification : Specification<Divisa>
    {
        private readonly string _texto;

        public NombreDivisaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Divisa, bool>> SatisfiedBy()
        {
            // Null names are skipped, and the text must be upper case, so "EURO" finds "Euro"
            // while "euro" finds none.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
