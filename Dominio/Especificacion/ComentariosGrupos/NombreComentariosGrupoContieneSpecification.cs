/*
 * Filters comment groups by a name substring, as an expression a query provider can translate.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.ComentariosGrupos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The comment groups whose name, upper-cased, contains the given text.</summary>
    public class NombreComentariosGrupoContieneSpecification : Specification<ComentariosGrupo>
    {
        private readonly string _texto;

        public NombreComentariosGrupoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<ComentariosGrupo, bool>> SatisfiedBy()
        {
            // Null names never match, and the text is compared as given, so "NOTA" finds "Notas"
            // but "nota" does not.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
