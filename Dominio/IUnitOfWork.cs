namespace VeltaVik.GarlaTo.Dominio
{
    using Entidades;
    using IRepositorios;

    /// <summary>
    /// One context over one database connection, with a repository per entity. Save writes every
    /// pending change in one transaction and returns the number of rows written.
    /// </summary>
    public interface IUnitOfWork
    {
        Contexto Contexto { get; }
        int Save();

        IRepositorio<Actividad> ActividadRepositorio { get; }
    }
}
