/*
 * Filters delivery note lines by a substring of Concepto, as an expression a query provider can
 * translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LAlbaranesCl
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The delivery note lines whose Concepto, upper-cased, contains the given text.</summary>
    public class NombreLAlbaranClContieneSpecification : Specification<LAlbaranCl>
    {
        private readonly string _texto;

        public NombreLAlbaranClContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LAlbaranCl, bool>> SatisfiedBy()
        {
            // Lines with no Concepto fail the guard; "TORNILLO" finds "Tornillo M6" but "tornillo"
            // does not.
            return a => a.Concepto != null && a.Concepto.ToUpper().Contains(_texto);
        }
    }
}
