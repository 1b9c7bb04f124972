/*
 * Base for services sharing one unit of work. Conectar replaces the connection string only for a
 * non-empty value, and that change stays on the context.
 */
namespace VeltaVik.GarlaTo.Servicios
{
    using Dominio;

    public class ServicioBase
    {
        protected readonly IUnitOfWork _context;

        public ServicioBase(IUnitOfWork context)
        {
            _context = context;
        }

        protected void Conectar(string conexionBd)
        {
            if (conexionBd != string.Empty)
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
        }
    }
}
