namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A colour an article comes in.</summary>
    [Tabla("COLORES", "COL")]
    public class Colores
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public DateTime? FechaModificacion { get; set; }
    }
}
