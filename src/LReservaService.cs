using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LReservaService : ILReservaService
    {
        private IUnitOfWork _context;

        public LReservaService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LReserva> ObtenerTodos()
        {
            // ToList runs the query here, so the caller receives rows that are already loaded.
            return _context.LReservaRepositorio.GetAll().ToList();
        }
    }
}
