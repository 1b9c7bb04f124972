/*
 * Builds a containment filter for stock adjustments over the Motivo text, upper-casing only the
 * stored value before comparing.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Regularizaciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock adjustments whose Motivo, upper-cased, contains the given text.</summary>
    public class NombreRegularizacionContieneSpecification : Specification<Regularizacion>
    {
        private readonly string _texto;

        public NombreRegularizacionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Regularizacion, bool>> SatisfiedBy()
        {
            // For example, Motivo "rotura" becomes "ROTURA" and matches "ROT" but not "rot".
            return a => a.Motivo != null && a.Motivo.ToUpper().Contains(_texto);
        }
    }
}
