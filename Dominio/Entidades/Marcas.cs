/*
 * A brand with a name, a photo file name and an optional last-change date.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A brand of articles.</summary>
    [Tabla("MARCAS", "MAR")]
    public class Marcas
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string NombreFoto { get; set; }
        public DateTime? FechaModificacion { get; set; }
    }
}
