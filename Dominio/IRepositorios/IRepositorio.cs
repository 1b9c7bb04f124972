namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Reads and writes one entity type through the unit of work, which tracks what it loads and
    /// writes every recorded change on Save.
    /// </summary>
    public interface IRepositorio<T> where T : class
    {
        IQueryable<T> Get(Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = "");
        IQueryable<T> GetAll(string includeProperties = "");
        T GetById(int id);
        T GetByIdLocal(int id, int idLocal);
        void Insert(T entity);
        void Update(T entity);
        void Delete(T entity);
        void Attach(T entity);
    }
}
