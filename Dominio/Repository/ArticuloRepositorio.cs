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

        /// <summary>The article with that Id, with its VAT type, or null.</summary>
        public Articulo Obtener(int id) => Consultar("ART_ID = @id", new { id }, "Iva").FirstOrDefault();
    }
}
