/*
 * A stock count of a local: display code, name, and a date that may still be unset (null).
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A stock count of a local.</summary>
    [Tabla("INVENTARIO", "INV", ConIdLocal = true)]
    public class Inventario
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string Nombre { get; set; }
        public DateTime? Fecha { get; set; }
    }
}
