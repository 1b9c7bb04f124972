/*
 * One size of a chart; IdTallaje points to the chart, and document lines refer to the size by
 * IdLTallaje.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A size of a size chart.</summary>
    [Tabla("LTALLAJE", "LTA")]
    public class LTallaje
    {
        public int Id { get; set; }
        public int IdTallaje { get; set; }
        public string Nombre { get; set; }
        public DateTime? FechaModificacion { get; set; }
    }
}
