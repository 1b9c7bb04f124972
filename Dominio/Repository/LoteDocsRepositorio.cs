/*
 * Finds the lot document row linked to one customer delivery note line, by the line's two key
 * parts and document type "S".
 */
namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class LoteDocsRepositorio : Repositorio<LoteDocs>, ILoteDocsRepositorio
    {
        public LoteDocsRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        public LoteDocs ObtenerPorLAlbaranCl(int idLinea, int idLocalLinea)
        {
            // Null comes back when the line has no such row.
            return Consultar("LOD_IDLDOCUMENTO = @idLinea AND LOD_IDLOCALLDOCUMENTO = @idLocalLinea AND LOD_TIPODOCUMENTO = @tipo",
                new { idLinea, idLocalLinea, tipo = "S" }).FirstOrDefault();
        }
    }
}
