namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using IRepositorios;

    /// <summary>
    /// Reads an entity's table through the unit of work's context, tracking every row it returns,
    /// and records inserts, updates and deletes for the context's Save. Filters and orderings run
    /// over the loaded rows.
    /// </summary>
    public class Repositorio<T> : IRepositorio<T> where T : class
    {
        protected readonly Contexto Contexto;

        public Repositorio(Contexto contexto)
        {
            Contexto = contexto;
        }

        public virtual IQueryable<T> Get(Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, string includeProperties = "")
        {
            // Navigations are loaded before the filter runs, as a filter may read them (EF6 does).
            var filas = Contexto.Cargar<T>();
            Contexto.Incluir(filas, typeof(T), includeProperties);
            IQueryable<T> query = filas.AsQueryable();
            if (filter != null)
                query = query.Where(filter);
            var lista = query.ToList();
            query = lista.AsQueryable();
            return orderBy != null ? orderBy(query) : query;
        }

        public virtual IQueryable<T> GetAll(string includeProperties = "")
        {
            return Get(null, null, includeProperties);
        }

        public virtual T GetById(int id)
        {
            var mapa = Mapa.De(typeof(T));
            return Contexto.Cargar<T>(mapa.Columna(mapa.Id) + " = @id", new { id }).FirstOrDefault();
        }

        public virtual T GetByIdLocal(int id, int idLocal)
        {
            var mapa = Mapa.De(typeof(T));
            return Contexto.Cargar<T>(mapa.Columna(mapa.Id) + " = @id AND " + mapa.Columna(mapa.IdLocal) + " = @idLocal",
                new { id, idLocal }).FirstOrDefault();
        }

        /// <summary>Runs a condition in SQL over the entity's table, with its values as parameters.</summary>
        protected List<T> Consultar(string condicion, object parametros = null, string includeProperties = "")
        {
            var lista = Contexto.Cargar<T>(condicion, parametros);
            Contexto.Incluir(lista, typeof(T), includeProperties);
            return lista;
        }

        public virtual void Insert(T entity)
        {
            Contexto.Agregar(entity);
        }

        public virtual void Update(T entity)
        {
            Contexto.Modificar(entity);
        }

        public virtual void Delete(T entity)
        {
            Contexto.Borrar(entity);
        }

        public virtual void Attach(T entity)
        {
            Contexto.Adjuntar(entity);
        }
    }
}
