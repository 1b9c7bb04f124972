using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Service over LReparacion lines that only reads them through the unit of work it is given.
    /// </summary>
    public class LReparacionService : ILReparacionService
    {
        private IUnitOfWork _context;

        public LReparacionService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LReparacion> ObtenerTodos()
        {
            // ToList runs the query now, so the caller gets the loaded rows, not a deferred query.
            return _context.LReparacionRepositorio.GetAll().ToList();
        }
    }
}
