/*
 * Answers a quick-search string with a list of supplier invoices, or lists them all, through the
 * FacturaPr repository of the unit of work given to the constructor. The first character of the
 * upper-cased filter picks the query, and ToList runs it.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.FacturasPr;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quick search and full listing of supplier invoices, as ActividadService does it.
    /// </summary>
    public class FacturaPrService : IFacturaPrService
    {
        private IUnitOfWork _context;

        public FacturaPrService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<FacturaPr> BusquedaRapida(string filtro)
        {
            List<FacturaPr> lista = null;
            IQueryable<FacturaPr> select = null;
            Specification<FacturaPr> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string cods = filtro.Substring(1);
                // '%' gives every invoice; '.' followed by text builds a code specification from
                // that text (".12" gives "12"); '*', '?' and ';' build nothing; any other start
                // searches names with the whole filter, first character included ("abc" becomes
                // "ABC").
                switch (filtro[0])
                {
                    case '%': select = _context.FacturaPrRepositorio.GetAll(); break;
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreFacturaPrContieneSpecification(filtro); break;
                }
                if (spec != null) select = _context.FacturaPrRepositorio.Get(spec.SatisfiedBy());

                // Null, not an empty list, for an empty or null filter, a bare '.' or a '*', '?'
                // or ';' start; a query that matches nothing gives an empty list.
                if (select != null) lista = select.ToList();
            }

            return lista;
        }

        public List<FacturaPr> ObtenerTodos()
        {
            return _context.FacturaPrRepositorio.GetAll().ToList();
        }
    }
}
