/*
 * Builds a filter expression that keeps activities by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Actividades
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The activities whose name, upper-cased, contains the given text.</summary>
    public class NombreActividadContieneSpecification : Specification<Actividad>
    {
        private readonly string _texto;

        public NombreActividadContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Actividad, bool>> SatisfiedBy()
        {
            // The text is not upper-cased here, so "PINT" matches a name "Pintura" but "pint" does
            // not; a null name never matches.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
