namespace VeltaVik.GarlaTo.Dominio
{
    using System;
    using System.Collections.Generic;
    using Entidades;
    using IRepositorios;
    using Repository;

    /// <summary>
    /// The unit of work over a Firebird database, made from its connection string. Repositories
    /// are created on first use and share the context.
    /// </summary>
    public class UnitOfWork : IUnitOfWork, IDisposable
    {
        private readonly Dictionary<Type, object> _repositorios = new Dictionary<Type, object>();

        public UnitOfWork(string connectionString)
        {
            Contexto = new Contexto(connectionString);
        }

        public Contexto Contexto { get; }

        public int Save()
        {
            return Contexto.Guardar();
        }

        public void Dispose()
        {
            Contexto.Dispose();
        }

        private IRepositorio<T> Repositorio<T>() where T : class
        {
            return Repositorio(() => new Repositorio<T>(Contexto));
        }

        private R Repositorio<R>(Func<R> crear)
        {
            if (!_repositorios.TryGetValue(typeof(R), out var repositorio))
                _repositorios[typeof(R)] = repositorio = crear();
            return (R)repositorio;
        }

        public IRepositorio<Actividad> ActividadRepositorio => Repositorio<Actividad>();
    }
}
