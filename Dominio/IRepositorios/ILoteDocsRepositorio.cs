namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface ILoteDocsRepositorio : IRepositorio<LoteDocs>
    {
    }
}
