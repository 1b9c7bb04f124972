/*
 * Reads tariffs through the unit of work's tariff repository with a prefix-driven quick search and
 * a full listing, without changing the connection or loading related entities.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Tarifas;
using System;

namespace VeltaVik.GarlaTo.Servicios
{

    public class TarifaService : ITarifaService
    {

        private IUnitOfWork _context;

        public TarifaService(IUnitOfWork context) { _context = context; }

        public List<Tarifa> BusquedaRapida(string filtro)
        {
            List<Tarifa> ret = null;
            Specification<Tarifa> spec = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // The text after the first character is the code for the "." branch. "*", "?",
                // ";", a lone "." and an empty filter leave both variables null, so null is
                // returned.
                string fil = filtro.Substring(1);

                IQueryable<Tarifa> tarifas = null;
                switch (filtro[0])
                {
                    case '%':
                        tarifas = _context.TarifaRepositorio.GetAll("");
                        break;
                    case '.':
                        if (fil != "") spec = new CodigoIgualSpecification(fil);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // The whole upper-cased filter, first character included, is the name
                        // fragment, so "TAR" searches for "TAR".
                        spec = new NombreTarifaContieneSpecification(filtro);
                        break;
                }

                if (spec != null)
                {
                    tarifas = _context.TarifaRepositorio.Get(spec.SatisfiedBy());
                }
                if (tarifas != null)
                {
                    ret = tarifas.ToList();
                }

            }
            return ret;
        }

        public List<Tarifa> ObtenerTodos()
        {
            // An empty table gives an empty list, not null.
            return _context.TarifaRepositorio.GetAll("").ToList();
        }
    }

}
