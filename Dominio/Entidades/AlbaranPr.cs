/*
 * Holds a supplier delivery note row. Its local, supplier, job, creator and last modifier are
 * navigations placed next to their Id properties. Its lines are a mapped collection whose children
 * hold the note's key in IdAlbaranPr and IdLocal.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>A supplier delivery note, with its lines; IdLocalRecepcion is the local that received the goods.</summary>
    [Tabla("ALBARANPR", "ALP", ConIdLocal = true)]
    public class AlbaranPr
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public Local Local { get; set; }
        public int TipoDoc { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public string CodigoVisualizacion { get; set; }
        public string NumeroAlbaranProveedor { get; set; }
        /// <summary>
        /// Fecha and FechaEntrega may be null, unlike FechaAlta and FechaModificacion.
        /// </summary>
        public DateTime? Fecha { get; set; }
        public DateTime? FechaEntrega { get; set; }
        public int IdProveedor { get; set; }
        public Proveedor Proveedor { get; set; }
        public int IdObra { get; set; }
        public int IdLocalObra { get; set; }
        public Obra Obra { get; set; }
        public int IdLocalRecepcion { get; set; }
        public decimal TotalBase { get; set; }
        public decimal Importe { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
        public int IdModificador { get; set; }
        public Empleado Modificador { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime FechaModificacion { get; set; }
        /// <summary>
        /// Starts empty so a new note can take lines right away.
        /// </summary>
        [Clave("IdAlbaranPr", "IdLocal")]
        public List<LAlbaranPr> LineasAlbaranPr { get; set; } = new List<LAlbaranPr>();
    }
}
