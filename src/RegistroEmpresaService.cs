/*
 * Reads the company registration record: Obtener returns the first row the repository's GetAll
 * yields, or null when there are none.
 */
using System.Linq;

using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    public class RegistroEmpresaService : IRegistroEmpresaService
    {
        private IUnitOfWork _context;
        public RegistroEmpresaService(IUnitOfWork context)
        {
            _context = context;
        }

        public RegistroEmpresa Obtener()
        {
            return _context.RegistroEmpresaRepositorio.GetAll("").FirstOrDefault();
        }
    }
}
