using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.AlbaranesPr;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Servicios.DTOs.AlbaranPr;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Lists supplier delivery notes.
    /// </summary>
    public class AlbaranPrService : IAlbaranPrService 
    {
        private IUnitOfWork _context;

        public AlbaranPrService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<AlbaranPr> ObtenerTodos()
        {
            // ToList runs the query now and returns every row of the repository.
            return _context.AlbaranPrRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// Quick search by prefix, as the supplier orders: '%' returns all, '.' matches the code
        /// exactly, '*', '?' and ';' give null, and any other first character searches by name.
        /// </summary>
        public List<AlbaranPrBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<AlbaranPrBusquedaRapidaDTO> albaranesEncontrados = null;
            Specification<AlbaranPr> especificacion = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string s = filtro.Substring(1);
                IQueryable<AlbaranPr> albaranes = null;
                if (filtro[0] == '%')
                {
                    albaranes = _context.AlbaranPrRepositorio.GetAll("Proveedor, Obra, Creador, Modificador");
                }
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            if (s != "")
                                especificacion = new CodigoIgualSpecification(s);
                            break;
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            especificacion = new NombreAlbaranPrContieneSpecification(filtro);
                            break;
                    }
                    if (especificacion != null)
                    {
                        albaranes = _context.AlbaranPrRepositorio.Get(especificacion.SatisfiedBy(), null, "Proveedor, Obra, Creador, Modificador");
                    }
                }
                if (albaranes != null)
                {
                    albaranesEncontrados = Proyectar(albaranes, false);
                }
            }
            return albaranesEncontrados;
        }

        /// <summary>
        /// The delivery note with its lines, or null when the id matches none or its receiving
        /// local or company is missing. Notes are keyed by Id and IdLocal: when several locals
        /// hold a note with this id, the first one found is returned.
        /// </summary>
        public AlbaranPrBusquedaRapidaDTO ObtenerPorId(int id)
        {
            var albaranes = _context.AlbaranPrRepositorio.Get(a => a.Id == id, null, "Proveedor, Obra, Creador, Modificador, Local, LineasAlbaranPr");
            return Proyectar(albaranes, true).FirstOrDefault();
        }

        /// <summary>
        /// Joins each delivery note with its receiving local and that local's company, as the
        /// supplier orders do; notes with no matching local or company are left out.
        /// </summary>
        private List<AlbaranPrBusquedaRapidaDTO> Proyectar(IQueryable<AlbaranPr> albaranes, bool conLineas)
        {
            IQueryable<Local> locales = _context.LocalRepositorio.GetAll("");
            IQueryable<Empresa> empresas = _context.EmpresaRepositorio.GetAll("");
            return albaranes.Join(locales, alb => alb.IdLocalRecepcion, loc => loc.Id, (alb, loc) => new { alb, loc }).
                Join(empresas, h => h.loc.IdEmpresa, emp => emp.Id, (h, emp) => new { h.alb, h.loc, emp }).AsEnumerable().
                Select(x => new AlbaranPrBusquedaRapidaDTO()
                {
                    TipoDoc = x.alb.TipoDoc.ToString(),
                    Proveedor = x.alb.Proveedor?.Nombre,
                    CodigoVisualizacion = x.alb.CodigoVisualizacion,
                    Ref_Alb_Prov = x.alb.NumeroAlbaranProveedor,
                    Fecha = x.alb.Fecha,
                    FechaEntrega = x.alb.FechaEntrega,
                    DTrans = 0,
                    TotalBase = x.alb.TotalBase,
                    Cuota = x.alb.Importe - x.alb.TotalBase,
                    Total = x.alb.Importe,
                    Obra = x.alb.Obra?.Nombre,
                    Id = x.alb.Id,
                    IdLocal = x.alb.IdLocal,
                    FechaAlta = x.alb.FechaAlta,
                    FechaModificacion = x.alb.FechaModificacion,
                    Numero = x.alb.Numero,
                    Serie = x.alb.Serie,
                    Empresa = x.emp.NombreFiscal,
                    Creador = x.alb.Creador?.Sh,
                    Modificador = x.alb.Modificador?.Sh,
                    Recepcion = x.loc.Sh,
                    IdProveedor = x.alb.IdProveedor,
                    Lineas = conLineas ? x.alb.LineasAlbaranPr : null
                }).ToList();
        }
    }
}
