/*
 * Looks up customers through the unit of work's customer repository. The quick search and the
 * by-id lookup return ClienteConsultaDTO rows built by the shared Consulta projection, while the
 * full list and the web-shop list return entities. BusquedaRapida and ObtenerClientesWeb first
 * pass their connection string to Conexion, and any change it makes stays on the shared context
 * for the calls that follow.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Clientes;
using VeltaVik.GarlaTo.Servicios.DTOs.Cliente;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Customer look-ups: quick search and one customer as DTOs, the lists as entities.
    /// </summary>
    public class ClienteService : IClienteService
    {
        /// <summary>
        /// Shared by every method; its Contexto is also the object Conexion rewrites.
        /// </summary>
        private IUnitOfWork _context;

        public ClienteService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// A null or empty string keeps the current connection; any other value replaces it and is
        /// never restored here.
        /// </summary>
        private void Conexion(string conexionBd)
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
        }

        /// <summary>
        /// The first character of the upper-cased filter picks the search: '%' lists all, '.' looks
        /// up the rest as a code, and any other character searches the whole filter, prefix
        /// included, as a name fragment. It returns null, not an empty list, for a null or empty
        /// filter, a lone '.', '*', '?' or ';'; e.g. "ana" searches for "ANA".
        /// </summary>
        public List<ClienteConsultaDTO> BusquedaRapida(string filtro, string conexionBd)
        {
            Conexion(conexionBd);
            List<ClienteConsultaDTO> lista = null;
            IQueryable<Cliente> select = null;
            Specification<Cliente> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // Empty for a one-character filter, which is why the '.' case checks it.
                string cods = filtro.Substring(1);
                switch (filtro[0])
                {
                    case '%': select = _context.ClienteRepositorio.GetAll(); break;
                    case '.': if (cods != "") spec = new CodigoIgualSpecification(cods); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreClienteContieneSpecification(filtro); break;
                }
                // Only the '.' and default cases set spec, so the '%' query is left as it is.
                if (spec != null) select = _context.ClienteRepositorio.Get(spec.SatisfiedBy());

                if (select != null) lista = select.Select(Consulta).ToList();
            }

            return lista;
        }

        public List<Cliente> ObtenerTodos()
        {
            return _context.ClienteRepositorio.GetAll("").ToList();
        }

        public List<Cliente> ObtenerClientesWeb(string conexionBd)
        {
            Conexion(conexionBd);
            return _context.ClienteRepositorio.Get(c => c.TiendaWeb == "S").ToList();
        }

        public ClienteConsultaDTO ObtenerPorId(int id)
        {
            // FirstOrDefault gives null when no customer has that id.
            return _context.ClienteRepositorio.Get(c => c.Id == id).Select(Consulta).FirstOrDefault();
        }

        private static ClienteConsultaDTO Consulta(Cliente cli)
        {
            return new ClienteConsultaDTO
            {
                Id = cli.Id,
                IdLocal = cli.IdLocal,
                Nif = cli.Nif,
                Nombre = cli.Nombre,
                NombreComercial = cli.NombreComercial,
                Email = cli.Email
            };
        }
    }
}
