/*
 * Filters customer groups by a name substring, given as an expression so it can run inside a
 * query.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.Grupos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The customer groups whose name, upper-cased, contains the given text.</summary>
    public class NombreGrupoContieneSpecification : Specification<Grupo>
    {
        private readonly string _texto;

        public NombreGrupoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<Grupo, bool>> SatisfiedBy()
        {
            // Only the name is upper-cased, so "NORTE" finds "Zona Norte" but "norte" finds
            // nothing.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
