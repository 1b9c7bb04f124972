/*
 * Filters supplier delivery notes by a text fragment found in their visible code or supplier
 * number.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.AlbaranesPr
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The supplier delivery notes whose visible code or supplier's number, upper-cased, contains the given text.</summary>
    public class NombreAlbaranPrContieneSpecification : Specification<AlbaranPr>
    {
        private readonly string _texto;

        public NombreAlbaranPrContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<AlbaranPr, bool>> SatisfiedBy()
        {
            // Either field can match and a null one is skipped; the text must come upper-cased,
            // e.g. "AB" finds "xab12" but "ab" finds nothing.
            return p => (p.CodigoVisualizacion != null && p.CodigoVisualizacion.ToUpper().Contains(_texto))
                || (p.NumeroAlbaranProveedor != null && p.NumeroAlbaranProveedor.ToUpper().Contains(_texto));
        }
    }
}
