namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class LExistenciaRepositorio : Repositorio<LExistencia>, ILExistenciaRepositorio
    {
        public LExistenciaRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
