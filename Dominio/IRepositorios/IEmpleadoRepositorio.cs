namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IEmpleadoRepositorio : IRepositorio<Empleado>
    {
    }
}
