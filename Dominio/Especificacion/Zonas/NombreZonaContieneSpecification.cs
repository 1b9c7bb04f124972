/*
 * Builds a filter expression for zones whose upper-cased Nombre contains the search text; null
 * names are excluded and the text is compared as passed.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Zonas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The zones whose name, upper-cased, contains the given text.</summary>
    public class NombreZonaContieneSpecification : Specification<Zona>
    {
        private readonly string _texto;

        public NombreZonaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Zona, bool>> SatisfiedBy()
        {
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
