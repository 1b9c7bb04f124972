/*
 * Filters accounts by exact code, ignoring the case of the stored code.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.CuentasContable
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The account whose code, upper-cased, is the given text.</summary>
    public class CodigoIgualSpecification : Specification<CuentaContable>
    {
        private readonly string _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            _codigo = codigo;
        }

        public override Expression<Func<CuentaContable, bool>> SatisfiedBy()
        {
            // Only the stored code is upper-cased, so the text must be upper case: "A10" matches a
            // stored "a10", while "a10" matches nothing.
            return a => a.Codigo != null && a.Codigo.ToUpper() == _codigo;
        }
    }
}
