/*
 * Extends the generic agenda-entry repository with a lookup by id and local.
 */
namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IAgendaEmpleadoRepositorio : IRepositorio<AgendaEmpleado>
    {
        AgendaEmpleado Obtener(int id, int idLocal);
    }
}
