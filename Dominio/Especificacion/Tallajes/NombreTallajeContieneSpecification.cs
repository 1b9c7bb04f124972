/*
 * Builds a filter expression for size charts whose Nombre, upper-cased, contains the search text
 * exactly as the caller passed it.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Tallajes
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The size charts whose name, upper-cased, contains the given text.</summary>
    public class NombreTallajeContieneSpecification : Specification<Tallaje>
    {
        private readonly string _texto;

        public NombreTallajeContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Tallaje, bool>> SatisfiedBy()
        {
            // Null names are excluded before ToUpper runs.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
