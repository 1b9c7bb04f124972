/*
 * Adds to the voucher repository a lookup by client id and local.
 */
namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IBonoClienteRepositorio : IRepositorio<BonoCliente>
    {
        BonoCliente GetByCliente(int idCliente, int idLocalCliente);
    }
}
