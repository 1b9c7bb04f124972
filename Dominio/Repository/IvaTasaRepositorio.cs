namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class IvaTasaRepositorio : Repositorio<IvaTasa>, IIvaTasaRepositorio
    {
        public IvaTasaRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>The Id of the latest rate row with the given rate, 0 when there is none.</summary>
        public int ObtenerIdTasaIva(decimal tasa)
        {
            return Get(t => t.TasaIva == tasa).OrderByDescending(t => t.Id).Select(t => t.Id).FirstOrDefault();
        }
    }
}
