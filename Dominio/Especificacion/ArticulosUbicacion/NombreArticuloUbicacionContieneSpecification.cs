/*
 * Builds a filter expression that keeps article locations by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosUbicacion
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article locations whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloUbicacionContieneSpecification : Specification<ArticuloUbicacion>
    {
        private readonly string _texto;

        public NombreArticuloUbicacionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloUbicacion, bool>> SatisfiedBy()
        {
            // The text must already be upper case: "PASILLO" finds "Pasillo 3", "pasillo" finds
            // nothing; an empty text matches every location with a name, and null names never
            // match.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
