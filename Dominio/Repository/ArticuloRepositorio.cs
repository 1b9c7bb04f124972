namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class ArticuloRepositorio : Repositorio<Articulo>, IArticuloRepositorio
    {
        public ArticuloRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>The article with its VAT type and that type's rates, which a sale line takes its VAT from.</summary>
        public Articulo Obtener(int id)
        {
            return Consultar("ART_ID = @id", new { id }, "Iva.ListaIvaTasa").FirstOrDefault();
        }

        /// <summary>The cost is kept per article, so the lot and the VAT flag leave it as it is.</summary>
        public decimal ObtenerUpc(int idArticulo, int idLote, int idLocalLote, bool conIva)
        {
            var articulo = GetById(idArticulo);
            return articulo != null ? articulo.Upc : 0;
        }
    }
}
