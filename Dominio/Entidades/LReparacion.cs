/*
 * A line of a repair, with the same fields as LPiezas except that M is text here.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A line of a repair.</summary>
    [Tabla("LREPARACION", "LRP", ConIdLocal = true)]
    public class LReparacion
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdReparacion { get; set; }
        /// <summary>
        /// The repair is looked up by IdReparacion together with this line's own IdLocal.
        /// </summary>
        [Clave("IdReparacion", "IdLocal")]
        public Reparacion Reparacion { get; set; }
        public int IdArticulo { get; set; }
        public Articulo Articulo { get; set; }
        public string Descripcion { get; set; }
        public decimal Cantidad { get; set; }
        public decimal PrecioCompra { get; set; }
        public decimal Precio { get; set; }
        /// <summary>
        /// Rates are double and amounts decimal, so any calculation across them needs an explicit
        /// conversion.
        /// </summary>
        public double TasaIva { get; set; }
        public double TasaDto { get; set; }
        public decimal Importe { get; set; }
        public string M { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
        public int IdModificador { get; set; }
        public Empleado Modificador { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
    }
}
