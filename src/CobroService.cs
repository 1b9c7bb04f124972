/*
 * Provides a quick search and a full listing of Cobro records through the unit of work's
 * CobroRepositorio. BusquedaRapida turns matching records into CobroBusquedaRapidaDTO rows with
 * due date, amount, both ids and the creator's Sh value. ObtenerTodos returns the entities
 * themselves.
 */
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
        /// <summary>
        /// Unit of work providing CobroRepositorio; it is set once, in the constructor.
        /// </summary>
        private IUnitOfWork _context;

        public CobroService(IUnitOfWork context)
        {
            _context = context;
        }

        #endregion

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the Id, and any other text is looked for in the name of the employee (Creador).
        /// "*", "?", ";", a lone "." and an empty filter give null.
        /// </summary>
        public List<CobroBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<CobroBusquedaRapidaDTO> cobrosEncontrados = null;
            Specification<Cobro> especificacion = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Text after the prefix character. For a one-character filter it is empty, which
                // the '.' case checks before building a specification.
                string s = filtro.Substring(1);
                IQueryable<Cobro> resultado = null;
                switch (filtro[0])
                {
                    case '%':
                        // Both repository calls here pass "Creador", the navigation that the
                        // projection below reads.
                        resultado = _context.CobroRepositorio.GetAll("Creador");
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
                        // The full upper-cased filter is passed, prefix character included.
                        especificacion = new NombreCobroContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                    resultado = _context.CobroRepositorio.Get(especificacion.SatisfiedBy(), null, "Creador");
                if (resultado != null)
                {
                    // The projection is applied to the IQueryable before ToList runs it. A Cobro
                    // without a Creador gives a null Creador in its DTO.
                    cobrosEncontrados = resultado.Select(c => new CobroBusquedaRapidaDTO
                    {
                        Fecha = c.FechaVencimiento,
                        Total = c.Importe,
                        Id = c.Id,
                        IdLocal = c.IdLocal,
                        Creador = c.Creador == null ? null : c.Creador.Sh
                    }).ToList();
                }
            }
            return cobrosEncontrados;
        }

        public List<Cobro> ObtenerTodos()
        {
            // Unlike BusquedaRapida, this call passes no "Creador" argument and returns the
            // entities without projection.
            return this._context.CobroRepositorio.GetAll().ToList();
        }
    }
}
