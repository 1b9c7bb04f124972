/*
 * Answers quick searches over Zona records, returning ZonaBusquedaRapidaDTO rows that carry the
 * assigned agent, plus an unfiltered entity listing. BusquedaRapida turns the upper-cased filter's
 * first character into either a query of all zones ('%') or a specification (a code match after
 * '.', otherwise names containing the full filter). It then left-joins that query to the employee
 * repository on IdAgente. Both repositories come from the same injected IUnitOfWork, and the
 * joined projection is materialised by a single ToList call.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Zonas;
using VeltaVik.GarlaTo.Servicios.DTOs.Zona;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ZonaService : IZonaService
    {
        private IUnitOfWork _context;

        public ZonaService(IUnitOfWork context)
        {
            _context = context;
        }

        public List<ZonaBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<ZonaBusquedaRapidaDTO> lista = null;
            IQueryable<Zona> consulta = null;
            Specification<Zona> spec = null;

            // Returns null, not an empty list, for an empty or null filter, for '*', '?' or ';',
            // and for "." with no code after it.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string cods = filtro.Substring(1);
                switch (filtro[0])
                {
                    case '%': consulta = _context.ZonaRepositorio.GetAll(); break; //Todos los registros
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    // The full filter is used, first letter included, so "norte" becomes a name
                    // search for "NORTE".
                    default: spec = new NombreZonaContieneSpecification(filtro); break;
                }
                // A spec replaces the null query; the '%' branch never sets one, so its GetAll
                // query is kept as is.
                if (spec != null) consulta = _context.ZonaRepositorio.Get(spec.SatisfiedBy());

                if (consulta != null)
                {
                    // The group join with DefaultIfEmpty keeps zones whose IdAgente matches no
                    // employee; for those, Agente is set to string.Empty instead of failing on a
                    // null agente.
                    lista = (from zona in consulta
                             join agn in _context.EmpleadoRepositorio.GetAll() on zona.IdAgente equals agn.Id into za
                             from agente in za.DefaultIfEmpty()
                             select new ZonaBusquedaRapidaDTO
                             {
                                 // Codigo is filled from the zone's Id and Agente from the matched
                                 // employee's Sh field.
                                 Codigo = zona.Id,
                                 Nombre = zona.Nombre,
                                 Km = zona.Km,
                                 Agente = agente == null ? string.Empty : agente.Sh
                             }).ToList();
                }
            }

            return lista;
        }

        public List<Zona> ObtenerTodos()
        {
            // Returns plain entities without the agent join that BusquedaRapida adds.
            return _context.ZonaRepositorio.GetAll().ToList();
        }
    }
}
