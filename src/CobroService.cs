using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Cobros;
using VeltaVik.GarlaTo.Servicios.DTOs;
using VeltaVik.GarlaTo.Servicios.DTOs.Cobro;

namespace VeltaVik.GarlaTo.Servicios
{
    public class CobroService : ICobroService
    {
        #region Nuevo
        private IUnitOfWork _context;

        public CobroService(IUnitOfWork context)
        {
            _context = context;
        }

        #endregion

        public List<Cobro> ObtenerTodos()
        {
            // Loads every record with no filtering.
            return this._context.CobroRepositorio.GetAll().ToList();
        }
    }
}
