/*
 * One family's Id, name, image and ActivaWeb flag.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.Familia
{
    public class FamiliaDTO
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public bool ActivaWeb { get; set; }
        public string Imagen { get; set; }
    }
}
