/*
 * Builds a filter expression for subfamilies by name containment, upper-casing only the stored
 * Nombre.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Subfamilias
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The subfamilies whose name, upper-cased, contains the given text.</summary>
    public class NombreSubfamiliaContieneSpecification : Specification<Subfamilia>
    {
        private readonly string _texto;

        public NombreSubfamiliaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Subfamilia, bool>> SatisfiedBy()
        {
            // Nombre "Camisas" becomes "CAMISAS", so "MIS" matches and "mis" does not; null names
            // never match.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
