/*
 * Sums and adjusts an article's available stock. ActualizarDisponible finds the row for an
 * article, local and lot, either in the database or among rows it created and has not saved yet.
 * It creates the row when neither has it, then adds the quantity.
 */
namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Collections.Generic;
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class LExistenciaRepositorio : Repositorio<LExistencia>, ILExistenciaRepositorio
    {
        public LExistenciaRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>Stock available of an article, summed over all its stock rows; 0 when it has none.</summary>
        public decimal ObtenerDisponible(int idArticulo) => Consultar("LEX_IDARTICULO = @idArticulo", new { idArticulo }).Sum(l => l.Disponible);

        /// <summary>Stock rows created here and not saved yet, so that a second change finds them.</summary>
        private readonly List<LExistencia> _nuevas = new List<LExistencia>();

        public void ActualizarDisponible(int idArticulo, decimal cantidad, int idLote, int idLocalLote, int idLocal)
        {
            // A zero change returns early, so it never creates an empty stock row.
            if (cantidad == 0)
                return;
            // When several database rows share the same keys, the lowest Id is taken. The cache
            // only matches rows whose Id is still 0.
            var existencia = Consultar("LEX_IDARTICULO = @idArticulo AND LEX_IDLOCAL = @idLocal AND LEX_IDLOTE = @idLote AND LEX_IDLOCALLOTE = @idLocalLote",
                    new { idArticulo, idLocal, idLote, idLocalLote }).OrderBy(e => e.Id).FirstOrDefault()
                ?? _nuevas.Find(e => e.Id == 0 && e.IdArticulo == idArticulo && e.IdLocal == idLocal && e.IdLote == idLote && e.IdLocalLote == idLocalLote);
            if (existencia == null)
            {
                existencia = new LExistencia { IdArticulo = idArticulo, IdLocal = idLocal, IdLote = idLote, IdLocalLote = idLocalLote };
                _nuevas.Add(existencia);
                // A new row is inserted and then also updated below; for example, a first call
                // with 5 creates it with Disponible 5.
                Insert(existencia);
            }
            existencia.Disponible += cantidad;
            Update(existencia);
        }
    }
}
