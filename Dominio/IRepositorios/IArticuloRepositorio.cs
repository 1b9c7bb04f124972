namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IArticuloRepositorio : IRepositorio<Articulo>
    {
        Articulo Obtener(int id);
    }
}
