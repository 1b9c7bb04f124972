/*
 * Filters repair lines by a substring of Descripcion, as an expression tree for use in a query.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LReparaciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The repair lines whose description, upper-cased, contains the given text.</summary>
    public class NombreLReparacionContieneSpecification : Specification<LReparacion>
    {
        private readonly string _texto;

        public NombreLReparacionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LReparacion, bool>> SatisfiedBy()
        {
            // Null descriptions never match, and an empty text matches every line that has one.
            return a => a.Descripcion != null && a.Descripcion.ToUpper().Contains(_texto);
        }
    }
}
