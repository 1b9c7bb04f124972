namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class EmpleadoRepositorio : Repositorio<Empleado>, IEmpleadoRepositorio
    {
        public EmpleadoRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
