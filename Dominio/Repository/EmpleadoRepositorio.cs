namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System;
    using System.Linq;
    using Entidades;
    using Entidades.Enumeraciones;
    using IRepositorios;

    public class EmpleadoRepositorio : Repositorio<Empleado>, IEmpleadoRepositorio
    {
        public EmpleadoRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>The employee with this user name and password, or null.</summary>
        public Empleado Login(string usuario, string clave)
        {
            return Consultar("EMP_SH = @usuario AND EMP_CLAVE = @clave", new { usuario, clave }).FirstOrDefault();
        }

        /// <summary>The employee with this card, or null (also for an empty card).</summary>
        public Empleado LoginFichaje(string eanTarjeta)
        {
            if (string.IsNullOrEmpty(eanTarjeta))
                return null;
            return Consultar("EMP_EANTARJETA = @eanTarjeta", new { eanTarjeta }).FirstOrDefault();
        }

        public SfcTipoFichaje GetHoraFichaje(Empleado empleado, out string horaEntradaSalida)
        {
            // Regla: si el último fichaje del empleado (de todos, por fecha y hora real) es una
            // entrada, el próximo es una salida; si no tiene ninguno o fue una salida, es una
            // entrada. Su hora es la actual, en "HH:mm".
            var ultimo = Contexto.Cargar<Fichaje>("FIC_IDEMPLEADO = @id", new { id = empleado.Id })
                .OrderBy(f => f.Fecha).ThenBy(f => f.HoraReal).ThenBy(f => f.Id).LastOrDefault();
            horaEntradaSalida = DateTime.Now.ToString("HH:mm");
            return ultimo != null && ultimo.Tipo == (int)SfcTipoFichaje.Entrada ? SfcTipoFichaje.Salida : SfcTipoFichaje.Entrada;
        }
    }
}
