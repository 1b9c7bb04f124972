/*
 * Filters supplier invoices by a substring of NumeroFacturaProveedor, as a translatable
 * expression.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.FacturasPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier invoices whose supplier's number, upper-cased, contains the given text.</summary>
    public class NombreFacturaPrContieneSpecification : Specification<FacturaPr>
    {
        private readonly string _texto;

        public NombreFacturaPrContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<FacturaPr, bool>> SatisfiedBy()
        {
            // A null number never matches; letters in the text must be upper case, so "fa-12"
            // finds nothing while "FA-12" finds "fa-120".
            return a => a.NumeroFacturaProveedor != null && a.NumeroFacturaProveedor.ToUpper().Contains(_texto);
        }
    }
}
