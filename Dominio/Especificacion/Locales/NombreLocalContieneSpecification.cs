/*
 * Builds a filter expression for locals by name; the stored text is not upper-cased, so only an
 * upper-case search matches letters in the upper-cased Nombre.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Locales
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The locals whose name, upper-cased, contains the given text.</summary>
    public class NombreLocalContieneSpecification : Specification<Local>
    {
        private readonly string _texto;

        public NombreLocalContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Local, bool>> SatisfiedBy()
        {
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
