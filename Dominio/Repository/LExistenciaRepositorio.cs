namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class LExistenciaRepositorio : Repositorio<LExistencia>, ILExistenciaRepositorio
    {
        public LExistenciaRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>Stock available of an article, summed over all its stock rows; 0 when it has none.</summary>
        public decimal ObtenerDisponible(int idArticulo) => Consultar("LEX_IDARTICULO = @idArticulo", new { idArticulo }).Sum(l => l.Disponible);
    }
}
