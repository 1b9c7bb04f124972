namespace VeltaVik.GarlaTo.Dominio.Especificacion.Reservas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>
    /// The bookings whose employee (Creador, which must be loaded) has a name that, upper-cased,
    /// contains the given text.
    /// </summary>
    public class NombreReservaContieneSpecification : Specification<Reserva>
    {
        private readonly string _texto;

        public NombreReservaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Reserva, bool>> SatisfiedBy()
        {
            return r => r.Creador != null && r.Creador.Nombre != null && r.Creador.Nombre.ToUpper().Contains(_texto);
        }
    }
}
