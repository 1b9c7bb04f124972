using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Servicios.DTOs.AlbaranPr;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Lists supplier delivery notes.
    /// </summary>
    public class AlbaranPrService : IAlbaranPrService 
    {
        private IUnitOfWork _context;

        public AlbaranPrService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<AlbaranPr> ObtenerTodos()
        {
            // ToList runs the query now and returns every row of the repository.
            return _context.AlbaranPrRepositorio.GetAll().ToList();
        }
    }
}
