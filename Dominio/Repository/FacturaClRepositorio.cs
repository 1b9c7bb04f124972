namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class FacturaClRepositorio : Repositorio<FacturaCl>, IFacturaClRepositorio
    {
        public FacturaClRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
