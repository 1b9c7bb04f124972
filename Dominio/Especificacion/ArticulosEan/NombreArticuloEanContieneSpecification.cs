/*
 * Builds a filter expression that keeps article barcodes by a text search on CodigoEan.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosEan
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article barcodes whose CodigoEan, upper-cased, contains the given text.</summary>
    public class NombreArticuloEanContieneSpecification : Specification<ArticuloEan>
    {
        private readonly string _texto;

        public NombreArticuloEanContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloEan, bool>> SatisfiedBy()
        {
            // Digits are left alone by ToUpper, so a numeric search such as "8412" compares as
            // typed; letters in the text must be upper case, and a null CodigoEan never matches.
            return a => a.CodigoEan != null && a.CodigoEan.ToUpper().Contains(_texto);
        }
    }
}
