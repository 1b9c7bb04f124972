namespace VeltaVik.GarlaTo.Dominio.Especificacion.Pagos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>
    /// The payments made whose employee (Creador, which must be loaded) has a name that, upper-cased,
    /// contains the given text.
    /// </summary>
    public class NombrePagoContieneSpecification : Specification<Pago>
    {
        private readonly string _texto;

        public NombrePagoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Pago, bool>> SatisfiedBy()
        {
            return p => p.Creador != null && p.Creador.Nombre != null && p.Creador.Nombre.ToUpper().Contains(_texto);
        }
    }
}
