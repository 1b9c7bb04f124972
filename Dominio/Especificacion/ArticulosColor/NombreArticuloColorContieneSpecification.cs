/*
 * Builds a filter expression that keeps article colours by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosColor
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article colours whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloColorContieneSpecification : Specification<ArticuloColor>
    {
        private readonly string _texto;

        public NombreArticuloColorContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloColor, bool>> SatisfiedBy()
        {
            // The text is used as given, so it must be upper case to match: "AZ" finds "Azul",
            // "az" does not; an empty text matches every named colour.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
