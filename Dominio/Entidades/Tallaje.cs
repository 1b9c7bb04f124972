/*
 * Holds a size chart mapped to TALLAJE with prefix TAL.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>A size chart, with its sizes.</summary>
    [Tabla("TALLAJE", "TAL")]
    public class Tallaje
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public DateTime? FechaModificacion { get; set; }
        /// <summary>
        /// The size list starts empty, not null, so sizes can be added at once.
        /// </summary>
        public List<LTallaje> ListaTallas { get; set; } = new List<LTallaje>();
    }
}
