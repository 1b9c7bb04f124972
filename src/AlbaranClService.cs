namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using System.Collections.Generic;
    using System.Linq;
    using DTOs.AlbaranCl;

    /// <summary>
    /// Lists customer delivery notes.
    /// </summary>
    public class AlbaranClService : IAlbaranClService
    {
        private IUnitOfWork _context;

        public AlbaranClService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<AlbaranCl> ObtenerTodos()
        {
            // GetAll is materialised here, so the whole table is loaded in one query.
            return _context.AlbaranClRepositorio.GetAll().ToList();
        }

    }
}
