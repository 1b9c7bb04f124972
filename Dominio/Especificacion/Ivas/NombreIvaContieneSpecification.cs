/*
 * Filters VAT types by a name substring, returned as an expression tree.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Ivas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The VAT types whose name, upper-cased, contains the given text.</summary>
    public class NombreIvaContieneSpecification : Specification<Iva>
    {
        private readonly string _texto;

        public NombreIvaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Iva, bool>> SatisfiedBy()
        {
            // Null names never match, and the text is used as given, so it must be upper case.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
