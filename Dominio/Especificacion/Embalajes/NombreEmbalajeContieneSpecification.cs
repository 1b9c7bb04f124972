/*
 * Filters packagings by a substring of their name, returned as a translatable expression.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Embalajes
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The packagings whose name, upper-cased, contains the given text.</summary>
    public class NombreEmbalajeContieneSpecification : Specification<Embalaje>
    {
        private readonly string _texto;

        public NombreEmbalajeContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Embalaje, bool>> SatisfiedBy()
        {
            // Rows with a null name fail the guard; the text is not upper-cased here, so pass
            // "CAJA" to find "Caja grande".
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
