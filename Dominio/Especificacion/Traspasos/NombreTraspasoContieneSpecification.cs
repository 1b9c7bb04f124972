/*
 * Builds a containment filter for stock transfers over Observaciones, upper-casing the stored text
 * but not the search text.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Traspasos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock transfers whose Observaciones, upper-cased, contains the given text.</summary>
    public class NombreTraspasoContieneSpecification : Specification<Traspaso>
    {
        private readonly string _texto;

        public NombreTraspasoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Traspaso, bool>> SatisfiedBy()
        {
            // Transfers without Observaciones are excluded instead of failing on ToUpper.
            return a => a.Observaciones != null && a.Observaciones.ToUpper().Contains(_texto);
        }
    }
}
