/*
 * Filters companies by a text found in either of two names, as a translatable expression.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Empresas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The companies whose NombreComercial or NombreFiscal, upper-cased, contains the given text.</summary>
    public class NombreEmpresaContieneSpecification : Specification<Empresa>
    {
        private readonly string _texto;

        public NombreEmpresaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Empresa, bool>> SatisfiedBy()
        {
            // Each name is null-checked on its own, so "SUR" still matches a company with no
            // NombreComercial whose NombreFiscal is "Sur SL".
            return a => (a.NombreComercial != null && a.NombreComercial.ToUpper().Contains(_texto)) || (a.NombreFiscal != null && a.NombreFiscal.ToUpper().Contains(_texto));
        }
    }
}
