/*
 * Builds a filter expression that keeps article packagings by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosEmbalaje
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article packagings whose name, upper-cased, contains the given text.</summary>
    public class NombreArticuloEmbalajeContieneSpecification : Specification<ArticuloEmbalaje>
    {
        private readonly string _texto;

        public NombreArticuloEmbalajeContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloEmbalaje, bool>> SatisfiedBy()
        {
            // Only the name is upper-cased, so "CAJA" matches "Caja grande" but "caja" does not;
            // packagings with a null name are skipped.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
