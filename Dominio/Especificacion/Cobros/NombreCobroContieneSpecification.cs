namespace VeltaVik.GarlaTo.Dominio.Especificacion.Cobros
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>
    /// The payments received whose employee (Creador, which must be loaded) has a name that, upper-cased,
    /// contains the given text.
    /// </summary>
    public class NombreCobroContieneSpecification : Specification<Cobro>
    {
        private readonly string _texto;

        public NombreCobroContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Cobro, bool>> SatisfiedBy()
        {
            return c => c.Creador != null && c.Creador.Nombre != null && c.Creador.Nombre.ToUpper().Contains(_texto);
        }
    }
}
