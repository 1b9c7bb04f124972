namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface ILoteDocsRepositorio : IRepositorio<LoteDocs>
    {
        /// <summary>The lot link of a sale line, or null.</summary>
        LoteDocs ObtenerPorLAlbaranCl(int idLinea, int idLocalLinea);
    }
}
