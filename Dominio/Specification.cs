namespace VeltaVik.GarlaTo.Dominio
{
    using System;
    using System.Linq.Expressions;

    /// <summary>
    /// A search condition over an entity, handed to a repository's Get as its filter.
    /// </summary>
    public abstract class Specification<T> where T : class
    {
        public abstract Expression<Func<T, bool>> SatisfiedBy();
    }
}
