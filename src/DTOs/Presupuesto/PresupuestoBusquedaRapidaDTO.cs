/*
 * One quick-search row: a nullable date, the TotalBase, Cuota and Total amounts, the Id and
 * IdLocal pair and the creator.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    public class PresupuestoBusquedaRapidaDTO
    {
        public DateTime? Fecha { get; set; }
        public decimal TotalBase { get; set; }
        public decimal Cuota { get; set; }
        public decimal Total { get; set; }
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Creador { get; set; }
    }
}
