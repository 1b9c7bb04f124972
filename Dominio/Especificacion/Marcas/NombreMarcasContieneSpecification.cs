/*
 * Builds a filter expression for brands that keeps those whose Nombre, after upper-casing,
 * contains the search text exactly as given.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Marcas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The brands whose name, upper-cased, contains the given text.</summary>
    public class NombreMarcasContieneSpecification : Specification<Marcas>
    {
        private readonly string _texto;

        public NombreMarcasContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Marcas, bool>> SatisfiedBy()
        {
            // The null test keeps ToUpper off rows without a name.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
