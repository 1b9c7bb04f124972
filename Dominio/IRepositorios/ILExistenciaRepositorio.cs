namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface ILExistenciaRepositorio : IRepositorio<LExistencia>
    {
    }
}
