/*
 * Filters parts lines by a Descripcion substring, returned as an expression a query provider can
 * translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LPiezas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The parts lines whose description, upper-cased, contains the given text.</summary>
    public class NombreLPiezasContieneSpecification : Specification<LPiezas>
    {
        private readonly string _texto;

        public NombreLPiezasContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LPiezas, bool>> SatisfiedBy()
        {
            // Null descriptions never match; an upper-case text such as "JUNTA" finds "Junta
            // plana".
            return a => a.Descripcion != null && a.Descripcion.ToUpper().Contains(_texto);
        }
    }
}
