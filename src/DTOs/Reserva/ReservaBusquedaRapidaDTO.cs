/*
 * One quick-search row: nullable date, Obra, the Id and IdLocal pair and the creator.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Reserva
{
    public class ReservaBusquedaRapidaDTO
    {
        public DateTime? Fecha { get; set; }
        public string Obra { get; set; }
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Creador { get; set; }
    }
}
