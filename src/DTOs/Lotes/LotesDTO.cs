/*
 * Holds one lot record with ids, dates and quantities. Stock and Cantidad are decimal, unlike the
 * double amounts in the row types.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.Lotes
{
    public class LotesDto
    {
        public int IdLote { get; set; }
        public int IdLocalLote { get; set; }
        public string NumLote { get; set; }
        public DateTime Caducidad { get; set; }
        public DateTime Preferentemente { get; set; }
        public decimal Stock { get; set; }
        public decimal Cantidad { get; set; }
    }
}
