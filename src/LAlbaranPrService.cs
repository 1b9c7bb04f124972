using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Service for these lines; it offers only the full listing, with no search.
    /// </summary>
    public class LAlbaranPrService:ILAlbaranPrService
    {
        private IUnitOfWork _context;

        public LAlbaranPrService(IUnitOfWork context)
        {
            _context = context;
        }


        public List<LAlbaranPr> ObtenerTodos()
        {
            return _context.LAlbaranPrRepositorio.GetAll().ToList();
        }
    }
}
