/*
 * Filters employees by a substring of their name, as an expression tree a query provider can
 * translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Empleados
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The employees whose name, upper-cased, contains the given text.</summary>
    public class NombreEmpleadoContieneSpecification : Specification<Empleado>
    {
        private readonly string _texto;

        public NombreEmpleadoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Empleado, bool>> SatisfiedBy()
        {
            // Null names never match, and an empty text matches every non-null name.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
