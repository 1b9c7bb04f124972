namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface ILExistenciaRepositorio : IRepositorio<LExistencia>
    {
        decimal ObtenerDisponible(int idArticulo);
    }
}
