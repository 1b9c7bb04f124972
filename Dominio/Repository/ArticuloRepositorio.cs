namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class ArticuloRepositorio : Repositorio<Articulo>, IArticuloRepositorio
    {
        public ArticuloRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
