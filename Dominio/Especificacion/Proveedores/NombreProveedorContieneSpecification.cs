/*
 * Builds a filter expression for suppliers whose upper-cased Nombre contains the search text,
 * which is not upper-cased here and must come in upper case.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Proveedores
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The suppliers whose name, upper-cased, contains the given text.</summary>
    public class NombreProveedorContieneSpecification : Specification<Proveedor>
    {
        private readonly string _texto;

        public NombreProveedorContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Proveedor, bool>> SatisfiedBy()
        {
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
