/*
 * Builds a filter expression for price lists that matches the upper-cased Nombre against the
 * unchanged search text, so an upper-case search is expected.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Tarifas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The price lists whose name, upper-cased, contains the given text.</summary>
    public class NombreTarifaContieneSpecification : Specification<Tarifa>
    {
        private readonly string _texto;

        public NombreTarifaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Tarifa, bool>> SatisfiedBy()
        {
            // Rows with a null name are skipped.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
