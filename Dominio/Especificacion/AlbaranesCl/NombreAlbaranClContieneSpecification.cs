namespace VeltaVik.GarlaTo.Dominio.Especificacion.AlbaranesCl
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>
    /// The delivery notes whose employee (Creador, which must be loaded) has a name that, upper-cased,
    /// contains the given text.
    /// </summary>
    public class NombreAlbaranClContieneSpecification : Specification<AlbaranCl>
    {
        private readonly string _texto;

        public NombreAlbaranClContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<AlbaranCl, bool>> SatisfiedBy()
        {
            return a => a.Creador != null && a.Creador.Nombre != null && a.Creador.Nombre.ToUpper().Contains(_texto);
        }
    }
}
