namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IArticuloRepositorio : IRepositorio<Articulo>
    {
        /// <summary>The article with its VAT type, or null.</summary>
        Articulo Obtener(int id);

        /// <summary>The article's unit cost (its last purchase price), 0 when there is no article.</summary>
        decimal ObtenerUpc(int idArticulo, int idLote, int idLocalLote, bool conIva);
    }
}
