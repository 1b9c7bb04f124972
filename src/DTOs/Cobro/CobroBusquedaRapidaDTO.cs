/*
 * One quick-search row: the nullable Fecha, a decimal Total, the Id and IdLocal pair and the
 * creator's name.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Cobro
{
    public class CobroBusquedaRapidaDTO
    {
        /// <summary>
        /// The due date.
        /// </summary>
        public DateTime? Fecha { get; set; }
        public decimal Total { get; set; }
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Creador { get; set; }
    }
}
