namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using Entidades;
    using IRepositorios;

    public class AgendaEmpleadoRepositorio : Repositorio<AgendaEmpleado>, IAgendaEmpleadoRepositorio
    {
        public AgendaEmpleadoRepositorio(Contexto contexto)
            : base(contexto)
        {
        }
    }
}
