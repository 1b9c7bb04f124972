/*
 * Filters booking lines by a Descripcion substring, given as a translatable expression.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LReservas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The booking lines whose description, upper-cased, contains the given text.</summary>
    public class NombreLReservaContieneSpecification : Specification<LReserva>
    {
        private readonly string _texto;

        public NombreLReservaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LReserva, bool>> SatisfiedBy()
        {
            // Only Descripcion is upper-cased, so pass upper case: "MESA" finds "Mesa 4" but
            // "mesa" does not.
            return l => l.Descripcion != null && l.Descripcion.ToUpper().Contains(_texto);
        }
    }
}
