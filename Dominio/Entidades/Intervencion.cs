namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>
    /// A technician's visit to a customer's address. While its four times are equal nothing has
    /// been logged yet: it is an appointment.
    /// </summary>
    [Tabla("INTERVENCION", "ITV", ConIdLocal = true)]
    public class Intervencion
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int TipoDocumento { get; set; }
        public int IdTecnico { get; set; }
        public Empleado Tecnico { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public Cliente Cliente { get; set; }
        public int IdDireccion { get; set; }
        public int IdLocalDireccion { get; set; }
        public Direccion Direccion { get; set; }
        public int IdTipo { get; set; }
        [Clave("IdTipo")]
        public IntTipo IntTipo { get; set; }
        public int IdModo { get; set; }
        [Clave("IdModo")]
        public IntModo IntModo { get; set; }
        public int IdIntProgramacion { get; set; }
        public IntProgramacion IntProgramacion { get; set; }
        public int IdIntTiempoA { get; set; }
        public Int_TiempoA IntTiempoA { get; set; }
        public int IdBonoCliente { get; set; }
        public int IdLocalBonoCliente { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime FechaAlta { get; set; }
        public DateTime? HoraSalida { get; set; }
        public DateTime? HoraLlegada { get; set; }
        public DateTime? HoraSalidaCliente { get; set; }
        public DateTime? HoraRegreso { get; set; }
        public decimal Km { get; set; }
        public decimal TiempoAplicado { get; set; }
        public string ObservacionesPublicas { get; set; }

        /// <summary>Sets the arrival time; DateTime.MinValue (a null passed on) leaves no time.</summary>
        public void CambiarHoraLlegada(DateTime hora)
        {
            HoraLlegada = hora == DateTime.MinValue ? (DateTime?)null : hora;
        }

        /// <summary>Sets the time of leaving the customer; DateTime.MinValue leaves no time.</summary>
        public void CambiarHoraSalidaCliente(DateTime hora)
        {
            HoraSalidaCliente = hora == DateTime.MinValue ? (DateTime?)null : hora;
        }

        public void CambiarKm(decimal km)
        {
            Km = km;
        }
    }
}
