/*
 * Filters accounts by a substring of their name, as an expression a query provider can translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.CuentasContable
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The accounts whose name, upper-cased, contains the given text.</summary>
    public class NombreCuentaContableContieneSpecification : Specification<CuentaContable>
    {
        private readonly string _texto;

        public NombreCuentaContableContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<CuentaContable, bool>> SatisfiedBy()
        {
            // The && guard keeps ToUpper off null names, which never match; an upper-case text
            // such as "CAJA" finds "Caja chica".
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
