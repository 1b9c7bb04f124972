/*
 * Lists every IntTipo row. A non-empty connection string first replaces the one on the shared
 * context's connection, and the change stays on the unit of work for any later call made through
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public class IntTiposService : IIntTiposService
    {
        private IUnitOfWork _context;

        public IntTiposService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<IntTipo> ObtenerTodos(string conexionBd)
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            return _context.IntTipoRepositorio.GetAll("").ToList();
        }
    }
}
