/*
 * Holds plain article data with no logic; EsCocina is a string while EsLotes is a bool, so checks
 * on the two flags must be written differently.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.Articulo
{
    public class ArticuloDTO
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public int Color { get; set; }
        public decimal Importe { get; set; }
        public decimal Stock { get; set; }
        public string Imagen { get; set; }
        public string EsCocina { get; set; }
        public bool EsLotes { get; set; }
        public int IdComentarios_Grupo { get; set; }

    }
}
