namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Collections.Generic;
    using Entidades;
    using IRepositorios;

    public class PedidoPrRepositorio : Repositorio<PedidoPr>, IPedidoPrRepositorio
    {
        public PedidoPrRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        public List<PedidoPr> ObtenerPedidosPendientes()
        {
            // Pendiente de recibir: el pedido tiene alguna línea con cantidad pendiente (LPP_CANTIDADPENDIENTE) mayor que cero.
            return Consultar("EXISTS (SELECT 1 FROM LPEDIDOPR WHERE LPP_IDPEDIDOPR = PPR_ID AND LPP_IDLOCAL = PPR_IDLOCAL AND LPP_CANTIDADPENDIENTE > @cero)",
                new { cero = 0 });
        }
    }
}
