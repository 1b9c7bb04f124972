/*
 * Reads addresses, either all of them or those matching both an owner id and a local id. The
 * shared context's connection string can be repointed first.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class DireccionService : IDireccionService
    {
        private IUnitOfWork _context;

        public DireccionService(IUnitOfWork context)
        {
            _context = context;
        }
        public List<Direccion> ObtenerPorPropietarioYLocal(int idPropietario, int idLocal, string conexionBd = "")
        {
            // A whitespace-only string is ignored here, as are null and empty strings.
            if (!String.IsNullOrWhiteSpace(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            // Both ids must match, so rows that match only one of them are not returned.
            return _context.DireccionRepositorio.Get(d => d.IdPropietario == idPropietario && d.IdLocal == idLocal).ToList();
        }
        public List<Direccion> ObtenerTodos()
        {
            return _context.DireccionRepositorio.GetAll().ToList();
        }

    }
}
