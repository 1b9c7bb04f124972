/*
 * Serves brands three ways: a first-character quick search, a list filtered by modification date,
 * and a list of brands with a web flag. The first two go through the repository. The third sends
 * raw SQL through FirebirdService on the context's current connection string and maps the
 * resulting DataTable row by row into DTOs. Obtener and ObtenerActivasWeb can switch the database
 * first by overwriting that connection string, which later queries through this unit of work also
 * use.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using VeltaVik.GarlaTo.Dominio.Especificacion.Marcas;

using VeltaVik.GarlaTo.Servicios.DTOs;
using VeltaVik.GarlaTo.Servicios.DTOs.Marcas;

namespace VeltaVik.GarlaTo.Servicios
{
    public class MarcasService:IMarcasService
    {
        private IUnitOfWork _context;


        /// <summary>
        /// Returns each brand's id, name and photo name. ACTIVAWEB is 1 when at least one article
        /// of that brand has ART_ESWEB = 'S' and ART_ESTAENDESUSO = 'N', and 0 otherwise. IIF and
        /// the column aliases must match what ObtenerListaMarcasPresta reads.
        /// </summary>
        private const string SqlMarcasWeb = "SELECT DISTINCT MAR_ID AS ID, MAR_NOMBRE AS NOMBRE, MAR_NOMBREFOTO AS NOMBREFOTO,  IIF((SELECT COUNT(*) FROM ARTICULO WHERE ART_IDMARCA = MAR_ID AND ART_ESWEB = 'S' AND ART_ESTAENDESUSO = 'N')>0,1,0) AS ACTIVAWEB FROM MARCAS";


        public MarcasService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// '%' loads all brands, ".X" matches code X, and other text searches the name using the
        /// whole upper-cased filter. '*', '?', ';', a lone "." and an empty filter return null.
        /// </summary>
        public List<Marcas> BusquedaRapida(string filtro)
        {
            List<Marcas> resultList = null;  //Resultado de la busqueda

            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();            //Convertimos la cadena a mayusculas para que realice la busqueda
                string filtroBusqueda = filtro.Substring(1);

                Specification<Marcas> spec = null;
                IQueryable<Marcas> resultQuery = null;
                //Tipos de busqueda
                if (filtro[0] == '%')     //Devolvemos todos los registros
                    resultQuery = _context.MarcasRepositorio.GetAll();
                else
                {
                    switch (filtro[0])
                    {
                        case '.':
                            if (filtroBusqueda != "")
                                spec = new CodigoIgualSpecification(filtroBusqueda);
                            break;
                        case '*':
                            break;
                        case '?':
                            break;
                        case ';':
                            break;
                        default:
                            spec = new NombreMarcasContieneSpecification(filtro);
                            break;
                    }
                    if (spec != null)
                    {
                        resultQuery = _context.MarcasRepositorio.Get(spec.SatisfiedBy());
                    }
                }

                if (resultQuery != null)
                {
                    resultList = resultQuery.ToList();
                }
            }
            return resultList;
        }

        public List<Marcas> ObtenerTodos()
        {
            return _context.MarcasRepositorio.GetAll().ToList();
        }


        public List<MarcaDTO> ObtenerActivasWeb(string conexionBd = "")
        {
            //Cambimos la base de datos de conexion
            if (!string.IsNullOrEmpty(conexionBd))
            {
                // Overwrites the connection string of the shared context connection. The SQL below
                // reads it back, so it runs against the same database.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            //Cambimos la base de datos de conexion
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            // The connection string is read from the context after any switch, so the query goes
            // to whichever database the unit of work currently points at.
            DataTable result = FirebirdService.ConsultaSql(SqlMarcasWeb, _context.Contexto.Database.Connection.ConnectionString);

            return ObtenerListaMarcasPresta(result);
        }


        /// <summary>
        /// Unlike LTallajeService.Obtener, a null fechaModificacion loads every brand without a
        /// date filter. The default "" is not null, so it filters against DateTime.MinValue.
        /// </summary>
        public List<Marcas> Obtener(string fechaModificacion = "", string conexionBd="")
        {
            List<Marcas> marcas = null;

            //Cambimos la base de datos de conexion
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            DateTime fecha;
            IQueryable<Marcas> resultQuery = null;

            fechaModificacion = fechaModificacion?.Replace("-", "/");
            // On failure, for example with "", fecha keeps DateTime.MinValue. Dashes are turned
            // into slashes first and the current culture is used.
            DateTime.TryParse(fechaModificacion, out fecha);

            if (fechaModificacion != null)
                resultQuery = _context.MarcasRepositorio.Get(f => f.FechaModificacion >= fecha);
            else
                resultQuery = _context.MarcasRepositorio.GetAll();

            if (resultQuery != null)
                marcas = resultQuery.ToList();

            return marcas;
        }

        /// <summary>
        /// Builds one DTO per row. A missing column gives 0, "" or false instead of throwing.
        /// </summary>
        private List<MarcaDTO> ObtenerListaMarcasPresta(DataTable datos)
        {
            System.Collections.Generic.List<VeltaVik.GarlaTo.Servicios.DTOs.Marcas.MarcaDTO> marcas = new System.Collections.Generic.List<VeltaVik.GarlaTo.Servicios.DTOs.Marcas.MarcaDTO>();
            foreach (System.Data.DataRow fila in datos.Rows)
            {
                var marca = new DTOs.Marcas.MarcaDTO();
                // int.Parse throws when the ID text is not an integer, for example when the value
                // is DBNull and its text is "".
                marca.Id = datos.Columns.Contains("ID") ? int.Parse(fila["ID"].ToString()) : 0;
                marca.Nombre = datos.Columns.Contains("NOMBRE") ? fila["NOMBRE"].ToString() : "";
                // True only when the text is exactly "1". A row with ACTIVAWEB 0 or an absent
                // column gives false.
                marca.ActivaWeb = datos.Columns.Contains("ACTIVAWEB") ? fila["ACTIVAWEB"].ToString() == "1" ? true : false : false;
                marca.Imagen = datos.Columns.Contains("NOMBREFOTO") ? fila["NOMBREFOTO"].ToString() : "";

                marcas.Add(marca);
            }

            return marcas;
        }

    }
}
