/*
 * A family of articles with a name, a photo file name and an optional last-change date, which is
 * null when none is recorded.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A family of articles.</summary>
    [Tabla("FAMILIA", "FAM")]
    public class Familia
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string NombreFoto { get; set; }
        public DateTime? FechaModificacion { get; set; }
    }
}
