/*
 * Builds a filter expression for transfer lines that matches when the upper-cased Descripcion
 * contains the stored search text, which is compared exactly as passed.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LTraspasos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The transfer lines whose Descripcion, upper-cased, contains the given text.</summary>
    public class NombreLTraspasoContieneSpecification : Specification<LTraspaso>
    {
        private readonly string _texto;

        public NombreLTraspasoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LTraspaso, bool>> SatisfiedBy()
        {
            // A null Descripcion never matches; "CAJA" finds "caja roja", "caja" finds nothing.
            return a => a.Descripcion != null && a.Descripcion.ToUpper().Contains(_texto);
        }
    }
}
