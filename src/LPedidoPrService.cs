using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Service over LPedidoPr lines that only reads them through the unit of work it is given.
    /// </summary>
    public class LPedidoPrService : ILPedidoPrService
    {
        private IUnitOfWork _context;

        public LPedidoPrService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LPedidoPr> ObtenerTodos()
        {
            // ToList runs the query now, so the caller gets a filled list rather than a deferred
            // query.
            return _context.LPedidoPrRepositorio.GetAll().ToList();
        }

    }
}
