/*
 * Filters adjustment lines by a Descripcion substring, returned as an expression a query provider
 * can translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.LRegularizaciones
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The adjustment lines whose Descripcion, upper-cased, contains the given text.</summary>
    public class NombreLRegularizacionContieneSpecification : Specification<LRegularizacion>
    {
        private readonly string _texto;

        public NombreLRegularizacionContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<LRegularizacion, bool>> SatisfiedBy()
        {
            // Lines with no Descripcion fail the guard; "ROTURA" finds "Rotura de caja" while
            // "rotura" finds none.
            return a => a.Descripcion != null && a.Descripcion.ToUpper().Contains(_texto);
        }
    }
}
