/*
 * Holds one quick-search row: a nullable date, the TotalBase, Cuota and Total amounts, an Obra
 * name and a creator, beside Id and IdLocal.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.AlbaranCl
{
    public class AlbaranClBusquedaRapidaDTO
    {
        public DateTime? Fecha { get; set; }
        public decimal TotalBase { get; set; }
        public decimal Cuota { get; set; }
        public decimal Total { get; set; }
        public string Obra { get; set; }
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Creador { get; set; }
    }
}
