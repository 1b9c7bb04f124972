/*
 * Builds a containment filter for repairs over Observaciones: rows with null notes are excluded,
 * and the rest are upper-cased and tested against the search text as given.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Reparaciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The repairs whose notes, upper-cased, contain the given text.</summary>
    public class NombreReparacionContieneSpecification : Specification<Reparacion>
    {
        private readonly string _texto;

        public NombreReparacionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Reparacion, bool>> SatisfiedBy()
        {
            return a => a.Observaciones != null && a.Observaciones.ToUpper().Contains(_texto);
        }
    }
}
