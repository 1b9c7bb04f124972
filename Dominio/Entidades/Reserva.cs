/*
 * Plain mapped booking record keyed by Id plus IdLocal; the Obra and Creador references mirror
 * their Id columns.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A booking of a table (an Obra) for a date.</summary>
    [Tabla("RESERVA", "RES", ConIdLocal = true)]
    public class Reserva
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public DateTime? Fecha { get; set; }
        public int IdObra { get; set; }
        /// <summary>
        /// Pairs with IdObra, because an Obra's key is its Id plus IdLocal.
        /// </summary>
        public int IdLocalObra { get; set; }
        public Obra Obra { get; set; }
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
    }
}
