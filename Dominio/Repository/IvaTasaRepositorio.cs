namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class IvaTasaRepositorio : Repositorio<IvaTasa>, IIvaTasaRepositorio
    {
        public IvaTasaRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
