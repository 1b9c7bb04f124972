using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class LPiezasService : ILPiezasService
    {
        private IUnitOfWork _context;

        public LPiezasService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<LPiezas> ObtenerTodos()
        {
            // ToList runs the query here, so the caller receives the rows already loaded.
            return _context.LPiezasRepositorio.GetAll().ToList();
        }
    }
}
