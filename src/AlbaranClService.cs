/*
 * Provides a quick search and a full listing of client delivery notes (AlbaranCl) over a unit of
 * work given to the constructor. The search turns the filter into either a full load or a
 * specification. It loads the matching notes together with their Obra and Creador and projects
 * them into search DTOs. The listing returns the entities themselves.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;
    using Dominio.Entidades;
    using Dominio.Especificacion.AlbaranesCl;
    using System.Collections.Generic;
    using System.Linq;
    using DTOs.AlbaranCl;

    public class AlbaranClService : IAlbaranClService
    {
        private IUnitOfWork _context;

        public AlbaranClService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the Id, and any other text is looked for in the name of the employee (Creador).
        /// "*", "?", ";", a lone "." and an empty filter give null.
        /// </summary>
        public List<AlbaranClBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<AlbaranClBusquedaRapidaDTO> albaranesEncontrados = null;
            Specification<AlbaranCl> especificacion = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // This is the text after the command character. For ".A12" it is "A12", the value
                // handed to the code specification.
                string s = filtro.Substring(1);
                IQueryable<AlbaranCl> resultado = null;
                switch (filtro[0])
                {
                    case '%':
                        resultado = _context.AlbaranClRepositorio.GetAll("Obra, Creador");
                        break;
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
                        // The whole filter is passed on, first character included, so "garcia" is
                        // searched as "GARCIA".
                        especificacion = new NombreAlbaranClContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                    resultado = _context.AlbaranClRepositorio.Get(especificacion.SatisfiedBy(), null, "Obra, Creador");
                if (resultado != null)
                {
                    // The projection is built on the IQueryable, so it runs in the query, and the
                    // null checks use conditional expressions because expression trees do not
                    // accept the ?. operator. Cuota is Importe minus TotalBase, so 121 and 100
                    // give 21.
                    albaranesEncontrados = resultado.Select(a => new AlbaranClBusquedaRapidaDTO
                    {
                        Fecha = a.Fecha,
                        TotalBase = a.TotalBase,
                        Cuota = a.Importe - a.TotalBase,
                        Total = a.Importe,
                        Obra = a.Obra == null ? null : a.Obra.Nombre,
                        Id = a.Id,
                        IdLocal = a.IdLocal,
                        Creador = a.Creador == null ? null : a.Creador.Sh
                    }).ToList();
                }
            }
            return albaranesEncontrados;
        }

        /// <summary>
        /// Returns entities rather than DTOs, and GetAll is called without an include list.
        /// </summary>
        public List<AlbaranCl> ObtenerTodos()
        {
            return _context.AlbaranClRepositorio.GetAll().ToList();
        }

    }
}
