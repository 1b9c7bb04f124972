/*
 * Reads color records through the shared unit of work, either all of them or only those modified
 * on or after a given date. The context's connection string can be repointed first.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ColoresService : IColoresService
    {
        private IUnitOfWork _context;

        public ColoresService(IUnitOfWork context)
        {
            _context = context;
        }
        public List<Colores> ObtenerTodos()
        {
            return _context.ColoresRepositorio.GetAll().ToList();
        }
        public List<Colores> Obtener(String fechaModificacion = "", String conexionBd = "")
        {
            List<Colores> lista = null;
            if (!String.IsNullOrEmpty(conexionBd))
            {
                // The connection string is set on the shared context, so later queries through the
                // same unit of work also use it.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            DateTime fecha;
            fechaModificacion = fechaModificacion?.Replace("-", "/");
            DateTime.TryParse(fechaModificacion, out fecha);
            IQueryable<Colores> query = null;
            // Only null skips the date filter. The default empty string fails to parse, which
            // leaves fecha at DateTime.MinValue, so every dated row matches.
            if (fechaModificacion != null)
            {
                query = _context.ColoresRepositorio.Get(f => f.FechaModificacion >= fecha);
            }
            else
                query = _context.ColoresRepositorio.GetAll();
            if (query != null)
            {
                lista = query.ToList();
            }
            return lista;
        }
    }
}
