namespace VeltaVik.GarlaTo.Servicios.DTOs.Agenda
{
    using System;

    /// <summary>An event of a technician's agenda, from its Agenda entry.</summary>
    public class AgendaDto
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int TipoDocumento { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime HoraInicio { get; set; }
        public DateTime? HoraFin { get; set; }
        public string Descripcion { get; set; }
    }
}
