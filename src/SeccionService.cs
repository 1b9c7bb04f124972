/*
 * Serves sections in two ways. Entity queries go through the section repository: a prefix quick
 * search, a full list and a modification-date filter. A raw SQL query returns each section with a
 * web-active flag, mapped into DTOs. Methods taking conexionBd first redirect the shared context's
 * connection string. ObtenerActivasWeb then hands that string to FirebirdService.ConsultaSql, and
 * ObtenerListaSeccionesPresta turns the resulting DataTable into SeccionDTO objects.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Secciones;
using System;
using VeltaVik.GarlaTo.Dominio.Repository;
using System.Data;
using VeltaVik.GarlaTo.Servicios.DTOs.Secciones;

namespace VeltaVik.GarlaTo.Servicios
{

    public class SeccionService : ISeccionService
    {

        #region Constantes SQL
        /// <summary>
        /// ACTIVAWEB is 1 when at least one article of the section has ART_ESWEB = 'S' and
        /// ART_ESTAENDESUSO = 'N', and 0 otherwise. For example, a section with two such articles
        /// and five others gives 1, while one whose articles are all in disuse gives 0.
        /// </summary>
        private const string SqlSeccionesConProductos = "SELECT DISTINCT SEC_ID AS ID, SEC_NOMBRE AS NOMBRE, SEC_NOMBREFOTO as NOMBREFOTO,     " +
                                                        "IIF((SELECT COUNT(*) FROM ARTICULO WHERE ARTICULO.ART_IDSECCION = SEC_ID AND ART_ESWEB = 'S' AND ART_ESTAENDESUSO = 'N')>0,1,0) " +
                                                        "AS ACTIVAWEB " +
                                                        "FROM SECCION";

        #endregion

        private IUnitOfWork _context;

        public SeccionService(IUnitOfWork context) { _context = context; }

        public List<Seccion> BusquedaRapida(string filtro)
        {
            List<Seccion> ret = null;
            Specification<Seccion> spec = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string fil = filtro.Substring(1);

                IQueryable<Seccion> secciones = null;
                // Prefix rules: "%" lists all and "." plus text matches the code. "*", "?", ";"
                // and a lone "." leave both variables null, so the method returns null. Anything
                // else is a name search on the full upper-cased filter.
                switch (filtro[0])
                {
                    case '%':
                        // Both querying branches include the two VAT and two accounting-account
                        // navigations, so the returned entities have them loaded.
                        secciones = _context.SeccionRepositorio.GetAll("IvaCompra, IvaVenta, CuentaContableVentas, CuentaContableCompras");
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
                        spec = new NombreSeccionContieneSpecification(filtro);
                        break;
                }

                if (spec != null)
                {
                    secciones = _context.SeccionRepositorio.Get(spec.SatisfiedBy(), null, "IvaCompra, IvaVenta, CuentaContableVentas, CuentaContableCompras");
                }
                if (secciones != null)
                {
                    ret = secciones.ToList();
                }

            }
            return ret;
        }

        public List<Seccion> ObtenerTodos()
        {
            return _context.SeccionRepositorio.GetAll("").ToList();
        }

        public List<SeccionDTO> ObtenerActivasWeb(string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            // The SQL runs on the connection string the context currently holds, which is the one
            // just set when conexionBd is non-empty.
            DataTable dt = FirebirdService.ConsultaSql(SqlSeccionesConProductos, _context.Contexto.Database.Connection.ConnectionString);

            return ObtenerListaSeccionesPresta(dt);
        }

        public List<Seccion> Obtener(string fechaModificacion = "", string conexionBd = "")
        {
            List<Seccion> ret = null;
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            DateTime fecha;
            IQueryable<Seccion> ilist = null;
            // Dashes become slashes so a dash-separated date parses like a slash-separated one. If
            // parsing fails, fecha stays DateTime.MinValue and the filter keeps every row dated at
            // or after it. Only a null argument reaches GetAll, because the default "" is not
            // null.
            fechaModificacion = fechaModificacion?.Replace("-", "/");
            DateTime.TryParse(fechaModificacion, out fecha);
            if (fechaModificacion != null)
            {
                ilist = _context.SeccionRepositorio.Get(f => f.FechaModificacion >= fecha);
            }
            else ilist = _context.SeccionRepositorio.GetAll("");

            if (ilist != null)
            {
                ret = ilist.ToList<Seccion>();
            }

            return ret;
        }

        /// <summary>
        /// Missing columns fall back to 0, "" or false. A present ID that is not an integer,
        /// including a DBNull whose ToString is empty, makes Int32.Parse throw. ActivaWeb is true
        /// only for the text "1".
        /// </summary>
        private List<SeccionDTO> ObtenerListaSeccionesPresta(DataTable datos)
        {
            List<SeccionDTO> Lista = new List<SeccionDTO>();
            foreach (DataRow row in datos.Rows)
            {
                var s = new SeccionDTO();
                s.Id = datos.Columns.Contains("ID") ? Int32.Parse(row["ID"].ToString()) : 0;
                s.Nombre = datos.Columns.Contains("NOMBRE") ? row["NOMBRE"].ToString() : "";
                s.ActivaWeb = (datos.Columns.Contains("ACTIVAWEB") ? row["ACTIVAWEB"].ToString() == "1" ? true : false : false);
                s.Imagen = datos.Columns.Contains("NOMBREFOTO") ? row["NOMBREFOTO"].ToString() : "";

                Lista.Add(s);
            }
            return Lista;

        }
    }

}
