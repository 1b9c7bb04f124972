using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Reservas;
using VeltaVik.GarlaTo.Dominio.Repository;
using VeltaVik.GarlaTo.Servicios.DTOs.Reserva;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ReservaService : IReservaService
    {

        private IUnitOfWork _context;

        public ReservaService(IUnitOfWork context) { _context = context; }

        public List<VeltaVik.GarlaTo.Dominio.Entidades.Reserva> ObtenerTodos()
        {
            // Returns every booking; the empty include string loads no related entities.
            return _context.ReservaRepositorio.GetAll("").ToList();
        }
    }

}
