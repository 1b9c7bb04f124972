namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class LoteDocsRepositorio : Repositorio<LoteDocs>, ILoteDocsRepositorio
    {
        public LoteDocsRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
