/*
 * Filters stock counts by a substring of their name, as a translatable expression.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Inventarios
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock counts whose name, upper-cased, contains the given text.</summary>
    public class NombreInventarioContieneSpecification : Specification<Inventario>
    {
        private readonly string _texto;

        public NombreInventarioContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Inventario, bool>> SatisfiedBy()
        {
            // The null check comes first so ToUpper never runs on a missing name; an upper-case
            // text like "ENERO" finds "Enero".
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
