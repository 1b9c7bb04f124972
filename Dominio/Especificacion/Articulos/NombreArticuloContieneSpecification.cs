/*
 * Builds a filter expression that keeps articles by a text search on their Modelo.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Articulos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The articles whose name, the model, upper-cased, contains the given text.</summary>
    public class NombreArticuloContieneSpecification : Specification<Articulo>
    {
        private readonly string _texto;

        public NombreArticuloContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Articulo, bool>> SatisfiedBy()
        {
            // Only Modelo is upper-cased, so "SILLA" matches "Silla roja" while "silla" matches
            // nothing; an article with a null Modelo never matches.
            return a => a.Modelo != null && a.Modelo.ToUpper().Contains(_texto);
        }
    }
}
