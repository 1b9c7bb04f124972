namespace VeltaVik.GarlaTo.Dominio.Especificacion.Citas
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The appointments (visits with no time logged: their four times equal) whose public notes, upper-cased, contain the given text.</summary>
    public class NombreCitaContieneSpecification : Specification<Intervencion>
    {
        private readonly string _texto;

        public NombreCitaContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Intervencion, bool>> SatisfiedBy()
        {
            return a => a.HoraSalida == a.HoraLlegada && a.HoraLlegada == a.HoraSalidaCliente && a.HoraSalidaCliente == a.HoraRegreso
                && a.ObservacionesPublicas != null && a.ObservacionesPublicas.ToUpper().Contains(_texto);
        }
    }
}
