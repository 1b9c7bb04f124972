namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface ILExistenciaRepositorio : IRepositorio<LExistencia>
    {
        decimal ObtenerDisponible(int idArticulo);

        /// <summary>
        /// Adds the quantity (negative to take) to the available stock of the article in the local
        /// and lot (0/0: none), creating the stock row when missing; written by the next Save. A
        /// change of 0 changes nothing.
        /// </summary>
        void ActualizarDisponible(int idArticulo, decimal cantidad, int idLote, int idLocalLote, int idLocal);
    }
}
