/*
 * Filters visits by text in their ObservacionesPublicas, returned as an expression a query
 * provider can translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Intervenciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The visits whose public notes, upper-cased, contain the given text.</summary>
    public class NombreIntervencionContieneSpecification : Specification<Intervencion>
    {
        private readonly string _texto;

        public NombreIntervencionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Intervencion, bool>> SatisfiedBy()
        {
            // Visits without public notes never match; the text must be upper case, so "FUGA"
            // finds "fuga en tubo".
            return a => a.ObservacionesPublicas != null && a.ObservacionesPublicas.ToUpper().Contains(_texto);
        }
    }
}
