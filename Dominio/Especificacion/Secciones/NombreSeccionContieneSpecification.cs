/*
 * Builds a filter expression for sections that matches when the upper-cased Nombre contains the
 * search text; the text itself is not converted, so pass it in upper case.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Secciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The sections whose name, upper-cased, contains the given text.</summary>
    public class NombreSeccionContieneSpecification : Specification<Seccion>
    {
        private readonly string _texto;

        public NombreSeccionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Seccion, bool>> SatisfiedBy()
        {
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
