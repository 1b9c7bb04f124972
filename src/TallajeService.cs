/*
 * Reads sizings through the unit of work's sizing repository: a prefix quick search, a full list
 * and a modification-date filter. The listing and the date filter can first redirect the shared
 * context to another connection string, and both eagerly load ListaTallas.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Tallajes;
using System;

namespace VeltaVik.GarlaTo.Servicios
{

    public class TallajeService : ITallajeService
    {

        private IUnitOfWork _context;

        public TallajeService(IUnitOfWork context) { _context = context; }

        public List<Tallaje> BusquedaRapida(string filtro)
        {
            List<Tallaje> ret = null;
            Specification<Tallaje> spec = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string fil = filtro.Substring(1);

                IQueryable<Tallaje> tallajes = null;
                // "%" lists all and "." plus text matches the code. "*", "?", ";", a lone "." and
                // an empty filter return null. Any other text is a name search on the whole
                // upper-cased filter.
                switch (filtro[0])
                {
                    case '%':
                        tallajes = _context.TallajeRepositorio.GetAll("");
                        break;
                    case '.':
                        if (fil != "") spec = new CodigoIgualSpecification(fil);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        spec = new NombreTallajeContieneSpecification(filtro);
                        break;
                }

                if (spec != null)
                {
                    // No include list here, so ListaTallas is loaded only by the two methods
                    // below.
                    tallajes = _context.TallajeRepositorio.Get(spec.SatisfiedBy());
                }
                if (tallajes != null)
                {
                    ret = tallajes.ToList();
                }

            }
            return ret;
        }

        public List<Tallaje> ObtenerTodos(string conexionBd = "")
        {
            // The new connection string stays on the shared context for later calls through the
            // same unit of work.
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            return _context.TallajeRepositorio.GetAll("ListaTallas").ToList();
        }

        public List<Tallaje> Obtener(string fechaModificacion = "", string conexionBd = "")
        {
            List<Tallaje> ret = null;
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            DateTime fecha;
            IQueryable<Tallaje> ilist = null;
            fechaModificacion = fechaModificacion?.Replace("-", "/");
            // There is no null branch here. TryParse fails on null or unparsable text and leaves
            // fecha at DateTime.MinValue, so those inputs filter on that minimum date instead of
            // going through GetAll.
            DateTime.TryParse(fechaModificacion, out fecha);

            ilist = _context.TallajeRepositorio.Get(f => f.FechaModificacion >= fecha, null, "ListaTallas");

            if (ilist != null)
            {
                ret = ilist.ToList<Tallaje>();
            }

            return ret;
        }
    }

}
