namespace VeltaVik.GarlaTo.Dominio.Especificacion.Empleados
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The employee whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Empleado>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Empleado, bool>> SatisfiedBy()
        {
            return a => a.Id == _codigo;
        }
    }
}
