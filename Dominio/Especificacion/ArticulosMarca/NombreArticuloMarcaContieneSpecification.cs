/*
 * Builds a filter expression that keeps article brands by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosMarca
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article brands whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloMarcaContieneSpecification : Specification<ArticuloMarca>
    {
        private readonly string _texto;

        public NombreArticuloMarcaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloMarca, bool>> SatisfiedBy()
        {
            // The text is compared as given against the upper-cased name: "ACME" finds "Acme
            // Tools", "acme" finds nothing; an empty text matches every brand with a name.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
