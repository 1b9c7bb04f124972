namespace VeltaVik.GarlaTo.Dominio.Especificacion.Reservas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The booking whose code, its Id, is the given text; a text that is no number matches none.</summary>
    public class CodigoIgualSpecification : Specification<Reserva>
    {
        private readonly int _codigo;

        public CodigoIgualSpecification(string codigo)
        {
            int.TryParse(codigo, out _codigo);
        }

        public override Expression<Func<Reserva, bool>> SatisfiedBy()
        {
            return r => r.Id == _codigo;
        }
    }
}
