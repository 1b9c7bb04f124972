/*
 * Plain mapped record of an Id and a name, stored under the CGR column prefix.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A group of article characteristics.</summary>
    [Tabla("CARACTERISTICASGRUPO", "CGR")]
    public class CaracteristicasGrupo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
