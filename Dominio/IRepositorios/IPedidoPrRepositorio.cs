/*
 * Extends the supplier-order repository with a query that returns the pending orders as a list.
 */
namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using System.Collections.Generic;
    using Entidades;

    public interface IPedidoPrRepositorio : IRepositorio<PedidoPr>
    {
        List<PedidoPr> ObtenerPedidosPendientes();
    }
}
