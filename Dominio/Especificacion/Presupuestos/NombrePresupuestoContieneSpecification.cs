namespace VeltaVik.GarlaTo.Dominio.Especificacion.Presupuestos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>
    /// The budgets whose employee (Creador, which must be loaded) has a name that, upper-cased,
    /// contains the given text.
    /// </summary>
    public class NombrePresupuestoContieneSpecification : Specification<Presupuesto>
    {
        private readonly string _texto;

        public NombrePresupuestoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Presupuesto, bool>> SatisfiedBy()
        {
            return p => p.Creador != null && p.Creador.Nombre != null && p.Creador.Nombre.ToUpper().Contains(_texto);
        }
    }
}
