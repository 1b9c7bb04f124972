namespace VeltaVik.GarlaTo.Dominio.Especificacion.LExistencias
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The stock rows whose article Id, as text, contains the given text (a stock row has no name of its own).</summary>
    public class NombreLExistenciaContieneSpecification : Specification<LExistencia>
    {
        private readonly string _texto;

        public NombreLExistenciaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LExistencia, bool>> SatisfiedBy()
        {
            return a => a.IdArticulo.ToString().Contains(_texto);
        }
    }
}
