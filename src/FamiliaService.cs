using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Familias;
using VeltaVik.GarlaTo.Servicios.DTOs.Familia;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Families: quick search and changed-since as entities, the full and web lists as DTOs, as
    /// SubfamiliaService does it.
    /// </summary>
    public class FamiliaService : IFamiliaService
    {
        /// <summary>
        /// ACTIVAWEB is 1 when the family has at least one article on the web and in use.
        /// </summary>
        private const string SqlFamiliasWeb = "SELECT DISTINCT FAM_ID AS ID, FAM_NOMBRE AS NOMBRE, FAM_NOMBREFOTO AS NOMBREFOTO, " +
                                              "IIF((SELECT COUNT(*) FROM ARTICULO WHERE ART_IDFAMILIA = FAM_ID AND ART_ESWEB = @esWeb AND ART_ESTAENDESUSO = @enDesuso)>0,1,0) " +
                                              "AS ACTIVAWEB FROM FAMILIA";

        private IUnitOfWork _context;

        public FamiliaService(IUnitOfWork context) { _context = context; }

        private void Conexion(string conexionBd)
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
        }

        public List<Familia> BusquedaRapida(string filtro)
        {
            List<Familia> ret = null;
            IQueryable<Familia> familias = null;
            Specification<Familia> spec = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string fil = filtro.Substring(1);
                switch (filtro[0])
                {
                    case '%': familias = _context.FamiliaRepositorio.GetAll(""); break;
                    case '.': if (fil != "") spec = new CodigoIgualSpecification(fil); break;
                    case '*': break;
                    case '?': break;
                    case ';': break;
                    default: spec = new NombreFamiliaContieneSpecification(filtro); break;
                }
                if (spec != null) familias = _context.FamiliaRepositorio.Get(spec.SatisfiedBy());
                if (familias != null) ret = familias.ToList();
            }
            return ret;
        }

        public List<FamiliaDTO> ObtenerTodos(string conexionBd = "")
        {
            Conexion(conexionBd);
            return _context.FamiliaRepositorio.GetAll("")
                .Select(f => new FamiliaDTO { Id = f.Id, Nombre = f.Nombre, Imagen = f.NombreFoto }).ToList();
        }

        /// <summary>
        /// Every family, flagged active on the web when it has web articles in use.
        /// </summary>
        public List<FamiliaDTO> ObtenerActivasWeb(string conexionBd = "")
        {
            Conexion(conexionBd);
            DataTable dt = FirebirdService.ConsultaSql(SqlFamiliasWeb, _context.Contexto.Database.Connection.ConnectionString,
                new FbParameter("@esWeb", "S"), new FbParameter("@enDesuso", "N"));
            return dt.Rows.Cast<DataRow>().Select(row => new FamiliaDTO
            {
                Id = Int32.Parse(row["ID"].ToString()),
                Nombre = row["NOMBRE"].ToString(),
                ActivaWeb = row["ACTIVAWEB"].ToString() == "1",
                Imagen = row["NOMBREFOTO"].ToString()
            }).ToList();
        }

        /// <summary>
        /// The families modified on or after the date (dashes read as slashes); an unreadable date
        /// gives every family that has one.
        /// </summary>
        public List<Familia> Obtener(string fechaModificacion = "", string conexionBd = "")
        {
            Conexion(conexionBd);
            DateTime fecha;
            DateTime.TryParse(fechaModificacion?.Replace("-", "/"), out fecha);
            return _context.FamiliaRepositorio.Get(f => f.FechaModificacion >= fecha).ToList();
        }
    }
}
