namespace VeltaVik.GarlaTo.Dominio.Especificacion.FacturasCl
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The invoices whose table or site (Obra, to be included) has a name that, upper-cased, contains the given text.</summary>
    public class NombreFacturaClContieneSpecification : Specification<FacturaCl>
    {
        private readonly string _texto;

        public NombreFacturaClContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<FacturaCl, bool>> SatisfiedBy()
        {
            return f => f.Obra != null && f.Obra.Nombre != null && f.Obra.Nombre.ToUpper().Contains(_texto);
        }
    }
}
