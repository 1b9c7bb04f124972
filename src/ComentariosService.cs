/*
 * Lists the comments of one group plus those of the single general group, with a placeholder entry
 * named TECLADO placed first. The connection string can be repointed before querying.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    public class ComentariosService : IComentariosService
    {
        private IUnitOfWork _context;

        public ComentariosService(IUnitOfWork context)
        {
            _context = context;
        }
        public List<Comentarios> ObtenerComentarios(int idGrupo, String conexionBd = "")
        {
            List<Comentarios> lista;
            Comentarios comentario = new Comentarios { Nombre = "TECLADO" };
            if (!String.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            // SingleOrDefault throws if more than one group is flagged "S". If none is flagged,
            // only idGrupo's comments are read.
            var grupo = _context.ComentariosGrupoRepositorio.Get(g => g.EsGeneral == "S").SingleOrDefault();
            if (grupo != null)
                lista = _context.ComentariosRepositorio.Get(c => c.IdGrupo == idGrupo || c.IdGrupo == grupo.Id).ToList();
            else
                lista = _context.ComentariosRepositorio.Get(c => c.IdGrupo == idGrupo).ToList();
            // The placeholder is a new object rather than a stored row, and it ends up at index 0.
            lista.Insert(0, comentario);
            return lista;
        }
    }
}
