/*
 * Lists every salon through the unit of work, optionally redirecting its database connection
 * first.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Grupos;
using VeltaVik.GarlaTo.Dominio.Repository;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class SalonService : ISalonService
    {

        private IUnitOfWork _context;

        public SalonService(IUnitOfWork context) { _context = context; }

        public List<Salon> ObtenerTodos(string conexionBd = "")
        {
            // A non-empty conexionBd overwrites the connection string of the shared context, so it
            // stays in effect for later calls through the same unit of work. A null or empty value
            // keeps the current one.
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            return _context.SalonRepositorio.GetAll("").ToList();
        }
    }

}
