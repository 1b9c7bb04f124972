/*
 * Builds a filter expression that keeps customers by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Clientes
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The customers whose name, upper-cased, contains the given text.</summary>
    public class NombreClienteContieneSpecification : Specification<Cliente>
    {
        private readonly string _texto;

        public NombreClienteContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Cliente, bool>> SatisfiedBy()
        {
            // Only the name is upper-cased, so "GARC" matches "García" while "garc" matches
            // nothing; a customer with a null name never matches.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
