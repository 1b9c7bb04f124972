/*
 * Builds a filter expression that keeps article sizes by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosTalla
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article sizes whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloTallaContieneSpecification : Specification<ArticuloTalla>
    {
        private readonly string _texto;

        public NombreArticuloTallaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloTalla, bool>> SatisfiedBy()
        {
            // Only the name is upper-cased, so "XL" matches "xl" and "Xl" alike while "xl" as text
            // matches none; a null name never matches.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
