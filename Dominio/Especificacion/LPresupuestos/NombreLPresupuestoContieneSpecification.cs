/*
 * Filters budget lines by a substring of Descripcion, as a translatable expression tree.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LPresupuestos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The budget lines whose Descripcion, upper-cased, contains the given text.</summary>
    public class NombreLPresupuestoContieneSpecification : Specification<LPresupuesto>
    {
        private readonly string _texto;

        public NombreLPresupuestoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LPresupuesto, bool>> SatisfiedBy()
        {
            // The && guard stops ToUpper on a null Descripcion, so such lines never match, and the
            // text must be upper case.
            return a => a.Descripcion != null && a.Descripcion.ToUpper().Contains(_texto);
        }
    }
}
