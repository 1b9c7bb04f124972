/*
 * Looks up comment groups through the shared unit of work in three ways: a quick search whose
 * first character picks the mode, the general groups with or without one extra group, or all
 * groups. Two of the methods can first repoint the connection string, and that change stays on the
 * shared context for later queries.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.ComentariosGrupos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ComentariosGrupoService : IComentariosGrupoService
    {
        private IUnitOfWork _context;

        public ComentariosGrupoService(IUnitOfWork context)
        {
            _context = context;
        }
        public List<ComentariosGrupo> BusquedaRapida(String filtro)
        {
            List<ComentariosGrupo> lista = null;
            Specification<ComentariosGrupo> specification = null;
            // A null or empty filter returns null rather than an empty list.
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // This is the text after the mode character. For a one-character filter,
                // Substring(1) yields an empty string.
                String filtroBusqueda = filtro.Substring(1);
                IQueryable<ComentariosGrupo> query = null;
                switch (filtro[0])
                {
                    // For example, ".ABC" passes "ABC" to the code specification. A bare "."
                    // builds no specification and returns null.
                    case '.':
                        if (filtroBusqueda != "")
                            specification = new CodigoIgualSpecification(filtroBusqueda);
                        break;
                    // These modes set nothing, so the method returns null.
                    case '*':
                        break;
                    case '?':
                        break;
                    case '%':
                        query = _context.ComentariosGrupoRepositorio.GetAll();
                        break;
                    case ';':
                        break;
                    // Any other first character sends the whole uppercased filter, first character
                    // included, to the name specification.
                    default:
                        specification = new NombreComentariosGrupoContieneSpecification(filtro);
                        break;
                }
                if (specification != null)
                {
                    query = _context.ComentariosGrupoRepositorio.Get(specification.SatisfiedBy());
                }
                if (query != null)
                {
                    lista = query.ToList();
                }

            }
            return lista;
        }
        public List<ComentariosGrupo> ObtenerGruposArticulos(int idGrupo, String conexionBd = "")
        {
            List<ComentariosGrupo> lista;
            if (!String.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            // Groups flagged "S" are always returned. With idGrupo 0 no extra group is added;
            // otherwise group idGrupo is added as well.
            if (idGrupo != 0)
                lista = _context.ComentariosGrupoRepositorio.Get(g => g.EsGeneral == "S" || g.Id == idGrupo).ToList();
            else
                lista = _context.ComentariosGrupoRepositorio.Get(g => g.EsGeneral == "S").ToList();
            return lista;
        }
        public List<ComentariosGrupo> ObtenerTodos(String conexionBd = "")
        {
            if (!String.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            return _context.ComentariosGrupoRepositorio.GetAll().ToList();
        }

    }
}
