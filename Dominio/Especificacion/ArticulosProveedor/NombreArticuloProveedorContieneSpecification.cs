/*
 * Builds a filter expression that keeps article supplier rows by a text search on Referencia.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ArticulosProveedor
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The article supplier rows whose Referencia, upper-cased, contains the given text.</summary>
    public class NombreArticuloProveedorContieneSpecification : Specification<ArticuloProveedor>
    {
        private readonly string _texto;

        public NombreArticuloProveedorContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ArticuloProveedor, bool>> SatisfiedBy()
        {
            // Referencia is upper-cased but the text is not, so "AB-1" matches a reference "ab-12"
            // and "ab-1" matches nothing; rows with a null Referencia are skipped.
            return a => a.Referencia != null && a.Referencia.ToUpper().Contains(_texto);
        }
    }
}
