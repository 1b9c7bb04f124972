/*
 * Builds a filter expression that keeps article assemblies by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosMontaje
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article assemblies whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloMontajeContieneSpecification : Specification<ArticuloMontaje>
    {
        private readonly string _texto;

        public NombreArticuloMontajeContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloMontaje, bool>> SatisfiedBy()
        {
            // Only the name is upper-cased, so "MURO" matches "Montaje muro" while "muro" does
            // not; an assembly with a null name never matches.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
