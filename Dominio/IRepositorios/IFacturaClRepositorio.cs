namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IFacturaClRepositorio : IRepositorio<FacturaCl>
    {
    }
}
