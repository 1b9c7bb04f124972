/*
 * Reads Iva records through the unit of work. They come either from a quick search, where the
 * filter's first character chooses between listing all, an exact code match and a name search, or
 * from a full listing; both run the query at once with ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.IRepositorios;
using VeltaVik.GarlaTo.Dominio.Especificacion.Ivas;
using VeltaVik.GarlaTo.Dominio.Especificacion;

namespace VeltaVik.GarlaTo.Servicios
{
    public class IvaService:IIvaService
    {
        private IUnitOfWork _context;

        public IvaService(IUnitOfWork context)
        {
            _context = context;
        }


        /// <summary>
        /// The first character picks the mode: '%' lists all, '.' matches the code that follows,
        /// '*', '?' and ';' return null, and any other start searches names with the whole
        /// upper-cased text. Empty or null input returns null.
        /// </summary>
        public List<Iva> BusquedaRapida(string filtro)
        {
            List<Iva> _catalogos = null;
            Specification<Iva> spec = null;

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // A one-character filter leaves this empty, so '.' on its own returns null.
                string valor = filtro.Substring(1);
                IQueryable<Iva> lista = null;

                switch (filtro[0])
                {
                    case '%':
                        lista = _context.IvaRepositorio.GetAll();
                        break;
                    case '.':
                        if (valor != String.Empty) spec = new CodigoIgualSpecification(valor);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The name search receives the whole upper-cased text, so 'ab' is searched
                        // as 'AB', not 'B'.
                        spec = new NombreIvaContieneSpecification(filtro);
                        break;
                }
                if (spec != null)
                {
                    lista = _context.IvaRepositorio.Get(spec.SatisfiedBy());
                }
                // A null query here means the prefix chose nothing, and the caller gets null
                // rather than an empty list.
                if (lista != null)
                {
                    _catalogos = lista.ToList();
                }
            }

            return _catalogos;
        }


        public List<Iva> ObtenerTodos()
        {
            return _context.IvaRepositorio.GetAll().ToList();
        }
    }
}
