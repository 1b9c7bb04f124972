/*
 * Serves subfamilies in two ways. Entity queries go through the subfamily repository: a prefix
 * quick search, a full list and a modification-date filter. A raw SQL query returns each subfamily
 * with its family id and a web-active flag. Methods taking conexionBd first overwrite the shared
 * context's connection string. ObtenerActivasWeb passes that string to
 * FirebirdService.ConsultaSql, and ObtenerListaSubFamiliasPresta maps the DataTable rows into
 * SubfamiliaDTO objects.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using VeltaVik.GarlaTo.Dominio.Especificacion.Subfamilias;
using System;
using System.Data;
using VeltaVik.GarlaTo.Servicios.DTOs.Subfamilia;

namespace VeltaVik.GarlaTo.Servicios
{

    public class SubfamiliaService : ISubfamiliaService
    {

        /// <summary>
        /// ACTIVAWEB is 1 when any article of the subfamily has ART_ESWEB = 'S' and
        /// ART_ESTAENDESUSO = 'N', else 0. IDFAMILIA feeds the DTO's parent-family id.
        /// </summary>
        private const string SqlSubFamiliasWeb = "SELECT DISTINCT SFA_ID AS ID, SFA_NOMBRE AS NOMBRE, SFA_NOMBREFOTO AS NOMBREFOTO, SFA_IDFAMILIA AS IDFAMILIA,     " +
                                                "IIF((SELECT COUNT(*) FROM ARTICULO WHERE ARTICULO.ART_IDSUBFAMILIA = SFA_ID AND ART_ESWEB = 'S' AND ART_ESTAENDESUSO = 'N')>0,1,0) " +
                                                "AS ACTIVAWEB " +
                                                "FROM SUBFAMILIA";

        private IUnitOfWork _context;

        public SubfamiliaService(IUnitOfWork context) { _context = context; }

        public List<Subfamilia> BusquedaRapida(string filtro)
        {
            List<Subfamilia> ret = null;
            Specification<Subfamilia> spec = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string fil = filtro.Substring(1);

                IQueryable<Subfamilia> subfamilias = null;
                // "*", "?", ";", a lone "." and an empty filter leave both variables null, so the
                // method returns null. "%XYZ" lists everything because the suffix is ignored.
                switch (filtro[0])
                {
                    case '%':
                        // Unlike the section search, neither querying branch passes an include
                        // list here.
                        subfamilias = _context.SubfamiliaRepositorio.GetAll("");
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
                        // The full upper-cased filter, including its first character, is the name
                        // fragment.
                        spec = new NombreSubfamiliaContieneSpecification(filtro);
                        break;
                }

                if (spec != null)
                {
                    subfamilias = _context.SubfamiliaRepositorio.Get(spec.SatisfiedBy());
                }
                if (subfamilias != null)
                {
                    ret = subfamilias.ToList();
                }

            }
            return ret;
        }

        public List<Subfamilia> ObtenerTodos()
        {
            return _context.SubfamiliaRepositorio.GetAll("").ToList();
        }

        public List<Subfamilia> Obtener(string fechaModificacion = "", string conexionBd = "")
        {
            List<Subfamilia> ret = null;
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            DateTime fecha;
            // A parse failure leaves fecha at DateTime.MinValue, so the date filter keeps every
            // row dated at or after that minimum. Only a null argument reaches GetAll.
            fechaModificacion = fechaModificacion?.Replace("-", "/");
            DateTime.TryParse(fechaModificacion, out fecha);
            IQueryable<Subfamilia> ilist = null;
            if (fechaModificacion != null)
            {
                ilist = _context.SubfamiliaRepositorio.Get(f => f.FechaModificacion >= fecha);
            }
            else ilist = _context.SubfamiliaRepositorio.GetAll("");

            if (ilist != null)
            {
                ret = ilist.ToList<Subfamilia>();
            }

            return ret;
        }

        public List<SubfamiliaDTO> ObtenerActivasWeb(string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            // Runs on the context's current connection string, which is the caller's when
            // conexionBd is non-empty.
            DataTable dt = FirebirdService.ConsultaSql(SqlSubFamiliasWeb, _context.Contexto.Database.Connection.ConnectionString);


            return ObtenerListaSubFamiliasPresta(dt);
        }

        /// <summary>
        /// Absent columns default to 0, "" or false. A present ID or IDFAMILIA holding non-numeric
        /// text, such as an empty DBNull, makes Int32.Parse throw. ActivaWeb is true only for "1".
        /// </summary>
        private List<SubfamiliaDTO> ObtenerListaSubFamiliasPresta(DataTable datos)
        {
            List<SubfamiliaDTO> Lista = new List<SubfamiliaDTO>();
            foreach (DataRow row in datos.Rows)
            {
                var s = new SubfamiliaDTO();
                s.Id = datos.Columns.Contains("ID") ? Int32.Parse(row["ID"].ToString()) : 0;
                s.Nombre = datos.Columns.Contains("NOMBRE") ? row["NOMBRE"].ToString() : "";
                s.ActivaWeb = (datos.Columns.Contains("ACTIVAWEB") ? row["ACTIVAWEB"].ToString() == "1" ? true : false : false);
                s.Imagen = datos.Columns.Contains("NOMBREFOTO") ? row["NOMBREFOTO"].ToString() : "";
                s.IdFamilia = datos.Columns.Contains("IDFAMILIA") ? Int32.Parse(row["IDFAMILIA"].ToString()) : 0;

                Lista.Add(s);
            }
            return Lista;

        }
    }

}
