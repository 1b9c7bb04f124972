/*
 * Returns every absence type from the unit of work's repository as a list, with no filtering and
 * no connection override.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.TipoPago;
using VeltaVik.GarlaTo.Dominio.Repository;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class TipoAusenciaService : ITipoAusenciaService
    {
        private IUnitOfWork _context;

        public TipoAusenciaService(IUnitOfWork context) { _context = context; }

        public List<TipoAusencia> ObtenerTodos()
        {
            return _context.TipoAusenciaRepositorio.GetAll("").ToList();
        }

    }


}
