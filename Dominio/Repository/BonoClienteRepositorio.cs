/*
 * Picks, for a customer given by both key parts, the bonus row with the highest Id.
 */
namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class BonoClienteRepositorio : Repositorio<BonoCliente>, IBonoClienteRepositorio
    {
        public BonoClienteRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>The customer's latest bonus, or null if it has none.</summary>
        public BonoCliente GetByCliente(int idCliente, int idLocalCliente)
        {
            // All of the customer's rows are loaded by SQL, then sorted in memory by Id
            // descending, and the first is kept.
            return Consultar("BCL_IDCLIENTE = @idCliente AND BCL_IDLOCALCLIENTE = @idLocalCliente", new { idCliente, idLocalCliente })
                .OrderByDescending(b => b.Id).FirstOrDefault();
        }
    }
}
