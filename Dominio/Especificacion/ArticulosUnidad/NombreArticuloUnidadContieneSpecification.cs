/*
 * Builds a filter expression that keeps article units by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosUnidad
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article units whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloUnidadContieneSpecification : Specification<ArticuloUnidad>
    {
        private readonly string _texto;

        public NombreArticuloUnidadContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloUnidad, bool>> SatisfiedBy()
        {
            // Only the name is upper-cased, so "KG" matches "Kg" and "kilo"-free names containing
            // "kg", while "kg" matches none; a unit with a null name is skipped.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
