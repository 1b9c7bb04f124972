/*
 * One line row: its text and double quantity, the reservation's id, and the line's IdLineas and
 * IdLocalLineas pair.
 */
namespace VeltaVik.GarlaTo.Servicios.DTOs.LReserva
{
    public class LReservaBusquedaRapidaDTO
    {
        public string Concepto { get; set; }
        public double Cant { get; set; }
        public int IdReserva { get; set; }
        public int IdLineas { get; set; }
        public int IdLocalLineas { get; set; }
    }
}
