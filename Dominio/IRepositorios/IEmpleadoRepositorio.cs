/*
 * Extends the employee repository with login by user and password, login by card code, and a
 * clock-in query.
 */
namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;
    using Entidades.Enumeraciones;

    public interface IEmpleadoRepositorio : IRepositorio<Empleado>
    {
        Empleado Login(string usuario, string clave);
        Empleado LoginFichaje(string eanTarjeta);
        SfcTipoFichaje GetHoraFichaje(Empleado empleado, out string horaEntradaSalida);
    }
}
