/*
 * Builds a containment filter for transport notes over their Observaciones text; the stored value
 * is upper-cased before the test while the search text is used unchanged.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.NotasTransporte
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The transport notes whose Observaciones, upper-cased, contains the given text.</summary>
    public class NombreNotaTransporteContieneSpecification : Specification<NotaTransporte>
    {
        private readonly string _texto;

        public NombreNotaTransporteContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<NotaTransporte, bool>> SatisfiedBy()
        {
            // Notes with no Observaciones are excluded rather than failing on ToUpper.
            return a => a.Observaciones != null && a.Observaciones.ToUpper().Contains(_texto);
        }
    }
}
