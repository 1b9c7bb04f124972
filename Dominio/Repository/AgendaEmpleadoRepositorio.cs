/*
 * Finds one employee agenda note by Id and IdLocal, and loads its Agenda navigation with it.
 */
namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System.Linq;
    using Entidades;
    using IRepositorios;

    public class AgendaEmpleadoRepositorio : Repositorio<AgendaEmpleado>, IAgendaEmpleadoRepositorio
    {
        public AgendaEmpleadoRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>The note with this key, its Agenda loaded, or null.</summary>
        public AgendaEmpleado Obtener(int id, int idLocal)
        {
            // Both key parts are bound as SQL parameters rather than written into the condition
            // text.
            return Consultar("AGM_ID = @id AND AGM_IDLOCAL = @idLocal", new { id, idLocal }, "Agenda").FirstOrDefault();
        }
    }
}
