using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Pago;


namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Service that lists payments through the shared unit of work; the connection is not switched
    /// here.
    /// </summary>
    public class PagoService : IPagoService
    {

        private IUnitOfWork _context;

        public PagoService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<Dominio.Entidades.Pago> ObtenerTodos()
        {
            return _context.PagoRepositorio.GetAll().ToList();
        }

    }
}
