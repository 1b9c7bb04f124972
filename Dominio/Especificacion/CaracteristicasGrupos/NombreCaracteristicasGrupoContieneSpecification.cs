/*
 * Builds a filter expression that keeps characteristics groups by a text search on their name.
 */
namespace VeltaVik.GarlaTo.Dominio.Especificacion.CaracteristicasGrupos
{
    using System;
    using System.Linq.Expressions;
    using Entidades;

    /// <summary>The characteristics groups whose name, upper-cased, contains the given text.</summary>
    public class NombreCaracteristicasGrupoContieneSpecification : Specification<CaracteristicasGrupo>
    {
        private readonly string _texto;

        public NombreCaracteristicasGrupoContieneSpecification(string texto)
        {
            _texto = texto;
        }

        public override Expression<Func<CaracteristicasGrupo, bool>> SatisfiedBy()
        {
            // The text is not upper-cased here, so "COLOR" finds "Colores base" but "color" finds
            // nothing; groups with a null name never match, and an empty text matches the rest.
            return a => a.Nombre != null && a.Nombre.ToUpper().Contains(_texto);
        }
    }
}
