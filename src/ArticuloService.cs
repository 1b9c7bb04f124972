/*
 * Answers article queries in two ways: through the unit of work's repositories (entity queries
 * filtered by specifications, with related data eagerly loaded) and through raw SQL run by
 * FirebirdService.ConsultaSql on the context's connection string, whose DataTable results are
 * mapped into DTOs. Every method that takes conexionBd first overwrites the connection string of
 * the shared context when the argument is not empty, so the new database stays selected for later
 * calls on the same unit of work. The SQL templates carry {0} placeholders filled by
 * string.Format: a formatted date for the article queries, an article id for the lot query. A
 * single column-aware mapper serves the two article queries whose result columns differ.
 */
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Articulos;
using VeltaVik.GarlaTo.Servicios.DTOs.Articulo;
using VeltaVik.GarlaTo.Servicios.DTOs.Lotes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Every method works through the one unit of work given to the constructor; nothing here opens
    /// its own context.
    /// </summary>
    public class ArticuloService : IArticuloService
    {
        /// <summary>
        /// Supplies the repositories and the Entity Framework context whose connection string the
        /// SQL methods read and may replace.
        /// </summary>
        private IUnitOfWork _context;
        /// <summary>
        /// Lists web articles (ART_ESWEB = 'S') created or modified on or after {0}, with one row
        /// per combination of size, size line, colour and packaging, and the available stock summed
        /// over the matching LEXISTENCIA rows. The tax rate comes from the IVATASA row with the
        /// highest IVT_ID for the article's ART_IDIVA. Net prices divide by 1 + rate/100, so 121 at
        /// rate 21 gives 100. COALESCE turns missing joined ids and measures into 0.
        /// </summary>
        private const string SqlArticulosStock = "SELECT ART_ID, ART_IDSECCION, SEC_NOMBRE, ART_IDFAMILIA, FAM_NOMBRE, ART_IDSUBFAMILIA, SFA_NOMBRE, ART_IDMARCA, " +
            "   COALESCE(TAL_ID,0) AS TAL_ID, COALESCE(LTA_ID,0) AS LTA_ID, COALESCE(COL_ID,0) AS COL_ID, " +
            "   ART_IDPROVEEDOR, ART_CODARTICULO, ART_CODIGOEAN, ART_MODELO, ART_DESCRIPCION," +
            "ART_OBSERVACIONESWEB, " +
            "ART_ESTAENDESUSO, " +
            "   ART_NOMBREFOTO, IVATASA.IVT_TASAIVA, ART_PVPWEB, ART.ART_PVPWEB/(1+(IVATASA.IVT_TASAIVA/100)) AS ART_PVPWEBSINIVA, " +
            "   ART_PVP2WEB, ART.ART_PVP2WEB/(1+(IVATASA.IVT_TASAIVA/100)) AS ART_PVP2WEBSINIVA, " +
            "  ART_PVP3WEB, ART.ART_PVP3WEB/(1+(IVATASA.IVT_TASAIVA/100)) AS ART_PVP3WEBSINIVA, " +
            "  ART_FECHAALTA, ART_FECHAMODIFICACION, COALESCE(EMB_ID, 0) AS EMB_ID, EMB_NOMBRE, COALESCE(EMB_PESO, 0) AS EMB_PESO, " +
            "  COALESCE(EMB_LARGO, 0) AS EMB_LARGO, COALESCE(EMB_ANCHO, 0) AS EMB_ANCHO, " +
            "  COALESCE(EMB_ALTO, 0) as EMB_ALTO, SUM(COALESCE(LEX_DISPONIBLE, 0)) AS LEX_DISPONIBLE" +
            " FROM ARTICULO ART " +
            "  JOIN IVATASA ON IVATASA.IVT_ID = " +
            "       (SELECT FIRST 1 IVATASA.IVT_ID " +
            "        FROM IVATASA WHERE IVATASA.IVT_IDIVA = ART.ART_IDIVA " +
            "        ORDER BY IVT_ID DESC)" +
            "   LEFT JOIN LEXISTENCIA ON ART_ID = LEX_IDARTICULO" +
            "   LEFT JOIN EMBALAJE ON LEX_IDEMBALAJE = EMB_ID" +
            "   LEFT JOIN TALLAJE ON TAL_ID = LEX_IDTALLAJE " +
            "   LEFT JOIN LTALLAJE ON LTA_ID = LEX_IDLTALLAJE " +
            "   LEFT JOIN COLORES ON COL_ID = LEX_IDCOLOR " +
            "   INNER JOIN SECCION ON ART_IDSECCION = SEC_ID " +
            "   INNER JOIN FAMILIA ON ART_IDFAMILIA = FAM_ID " +
            "   LEFT JOIN SUBFAMILIA ON ART_IDSUBFAMILIA = SFA_ID" +
            " WHERE ART_ESWEB = 'S' AND (ART_FECHAALTA >= '{0}' OR ART_FECHAMODIFICACION >= '{0}')" +
            " GROUP BY ART_ID, ART_IDSECCION, SEC_NOMBRE, ART_IDFAMILIA, FAM_NOMBRE, ART_IDSUBFAMILIA, SFA_NOMBRE, " +
            "   ART_IDMARCA, TAL_ID, LTA_ID, COL_ID, ART_IDPROVEEDOR, ART_CODARTICULO, ART_CODIGOEAN, ART_MODELO, ART_DESCRIPCION," +
            "    ART_OBSERVACIONESWEB, "+
            "   ART_ESTAENDESUSO, ART_NOMBREFOTO, IVATASA.IVT_TASAIVA, ART_PVPWEB, ART_PVPWEBSINIVA, ART_PVP2WEB, ART_PVP2WEBSINIVA, " +
            "   ART_PVP3WEB, ART_PVP3WEBSINIVA, ART_FECHAALTA, ART_FECHAMODIFICACION, EMB_ID, EMB_NOMBRE, EMB_PESO, EMB_LARGO, " +
            "   EMB_ANCHO,EMB_ALTO";

        /// <summary>
        /// Uses the same tax and net-price logic but has no stock or packaging joins and no
        /// ART_ESWEB filter. It returns ART_ESWEB instead, so the mapper can fill EsWeb. Packaging
        /// measures are literal 0, and there are no EMB_ID, EMB_NOMBRE or LEX_DISPONIBLE columns,
        /// so the mapper leaves IdEmbalaje and Stock at 0 and Embalaje empty.
        /// </summary>
        private const string SqlArticulos = "SELECT ART_ID, ART_IDSECCION, SEC_NOMBRE, ART_IDFAMILIA, FAM_NOMBRE, ART_IDSUBFAMILIA, SFA_NOMBRE, ART_IDMARCA, " +
            "   ART_IDPROVEEDOR, ART_CODARTICULO, ART_CODIGOEAN, ART_MODELO, ART_DESCRIPCION," +
            "ART_OBSERVACIONESWEB, " +
            "ART_ESTAENDESUSO, ART_ESWEB, " +
            "   ART_NOMBREFOTO, IVATASA.IVT_TASAIVA, ART_PVPWEB, ART.ART_PVPWEB/(1+(IVATASA.IVT_TASAIVA/100)) AS ART_PVPWEBSINIVA, " +
            "   ART_PVP2WEB, ART.ART_PVP2WEB/(1+(IVATASA.IVT_TASAIVA/100)) AS ART_PVP2WEBSINIVA, " +
            "  ART_PVP3WEB, ART.ART_PVP3WEB/(1+(IVATASA.IVT_TASAIVA/100)) AS ART_PVP3WEBSINIVA, " +
            "  ART_FECHAALTA, ART_FECHAMODIFICACION, 0 AS EMB_PESO, " +
            "  0 AS EMB_LARGO, 0 AS EMB_ANCHO, 0 as EMB_ALTO" +
            " FROM ARTICULO ART " +
            "  JOIN IVATASA ON IVATASA.IVT_ID = " +
            "       (SELECT FIRST 1 IVATASA.IVT_ID " +
            "        FROM IVATASA WHERE IVATASA.IVT_IDIVA = ART.ART_IDIVA " +
            "        ORDER BY IVT_ID DESC)" +
            "   INNER JOIN SECCION ON ART_IDSECCION = SEC_ID " +
            "   INNER JOIN FAMILIA ON ART_IDFAMILIA = FAM_ID " +
            "   LEFT JOIN SUBFAMILIA ON ART_IDSUBFAMILIA = SFA_ID" +
            " WHERE ART_FECHAALTA >= '{0}' OR ART_FECHAMODIFICACION >= '{0}'" +
            " GROUP BY ART_ID, ART_IDSECCION, SEC_NOMBRE, ART_IDFAMILIA, FAM_NOMBRE, ART_IDSUBFAMILIA, SFA_NOMBRE, " +
            "   ART_IDMARCA, ART_IDPROVEEDOR, ART_CODARTICULO, ART_CODIGOEAN, ART_MODELO, ART_DESCRIPCION," +
            "    ART_OBSERVACIONESWEB, "+
            "   ART_ESTAENDESUSO, ART_ESWEB, ART_NOMBREFOTO, IVATASA.IVT_TASAIVA, ART_PVPWEB, ART_PVPWEBSINIVA, ART_PVP2WEB, ART_PVP2WEBSINIVA, " +
            "   ART_PVP3WEB, ART_PVP3WEBSINIVA, ART_FECHAALTA, ART_FECHAMODIFICACION, EMB_PESO, EMB_LARGO, EMB_ANCHO,EMB_ALTO";

        /// <summary>
        /// Takes no placeholder. Returns one row per web article and size, size-line and colour
        /// combination whose summed available stock is above 0, ordered by ART_ID. Reserved and
        /// ordered quantities are summed the same way.
        /// </summary>
        private const string SqlArticulosCombinaciones = "SELECT ART_ID, ART_MODELO, COALESCE(TAL_ID,0) AS TAL_ID, COALESCE(LTA_ID,0) AS LTA_ID, COALESCE(COL_ID,0) AS COL_ID, " +
            "   SUM(COALESCE(LEX_DISPONIBLE, 0)) AS LEX_DISPONIBLE, " +
            "   SUM(COALESCE(LEX_RESERVADO, 0)) AS LEX_RESERVADO, " +
            "   SUM(COALESCE(LEX_PEDIDO, 0)) AS LEX_PEDIDO " +
           " FROM ARTICULO ART " +
            "  LEFT JOIN LEXISTENCIA ON ART_ID = LEX_IDARTICULO" +
            "   LEFT JOIN TALLAJE ON TAL_ID = LEX_IDTALLAJE " +
            "   LEFT JOIN LTALLAJE ON LTA_ID = LEX_IDLTALLAJE " +
            "   LEFT JOIN COLORES ON COL_ID = LEX_IDCOLOR " +
            " WHERE ART_ESWEB = 'S' GROUP BY ART_ID, ART_MODELO, TAL_ID, LTA_ID, COL_ID HAVING SUM(COALESCE(LEX_DISPONIBLE, 0)) > 0 ORDER BY ART_ID";

        /// <summary>
        /// Lists the lots of article {0}, with the stock row joined on article, lot id and lot
        /// local, ordered by document type descending and then by expiry date. The column aliases
        /// are the names ObtenerListaLotes reads. Because AND binds tighter than OR, the last
        /// condition (type not E or O, or stock or weight above 0) is combined only with the 'O'
        /// branch.
        /// </summary>
        private const string SqlLotes = " SELECT LOT.LOT_NUMLOTE NUMLOTE, LOT.LOT_FECHACADUCIDAD CADUCIDAD, LOT.LOT_CONSUMIRPREFERENTEMENTE PREFERENTEMENTE, " +
                                        "    LEX_DISPONIBLE STOCK, LOT.LOT_ID IDLOTE, LOT.LOT_IDLOCAL IDLOCALLOTE FROM LOTE LOT " +
                                        "    LEFT JOIN LOTE_DOCS LOD ON (LOT.LOT_ID = LOD.LOD_IDLOTE AND LOT.LOT_IDLOCAL = LOD.LOD_IDLOCALLOTE ) " +
                                        "    JOIN LEXISTENCIA LEX ON LEX.LEX_IDARTICULO = LOT.LOT_IDARTICULO " +
                                        "        AND LEX.LEX_IDLOTE = LOT.LOT_ID AND LEX.LEX_IDLOCALLOTE = LOT.LOT_IDLOCAL " +
                                        " WHERE ((LOD.LOD_IDLDOCUMENTO = 0 " +
                                        "    AND LOD.LOD_IDLOCALLDOCUMENTO = 0 " +
                                        "    AND LOD.LOD_TIPODOCUMENTO = 'S' " +
                                        "    AND LOT.LOT_IDARTICULO = {0}) " +
                                        "     OR ( (LOD.LOD_TIPODOCUMENTO = 'S' " +
                                        "    OR LOD.LOD_TIPODOCUMENTO = 'U' " +
                                        "    OR LOD.LOD_TIPODOCUMENTO = 'M' " +
                                        "    OR LOD.LOD_TIPODOCUMENTO = 'V') " +
                                        "   AND (LOD.LOD_CANTIDAD<0)  " +
                                        "    AND LOT.LOT_IDARTICULO = {0})    " +
                                        "    OR (LOD.LOD_TIPODOCUMENTO = 'E' " +
                                        "      AND LOT.LOT_IDARTICULO = {0})    " +
                                        "    OR (LOD.LOD_TIPODOCUMENTO = 'O' " +
                                        "      AND LOT.LOT_IDARTICULO = {0}) " +
                                        "   AND (((LOD.LOD_TIPODOCUMENTO <> 'E') AND (LOD.LOD_TIPODOCUMENTO <> 'O')) " +
                                        "       OR LEX.LEX_DISPONIBLE > 0 OR LEX.LEX_PESO > 0)" +
                                        ") " +
                                        " ORDER BY LOD.LOD_TIPODOCUMENTO DESC, LOT.LOT_FECHACADUCIDAD ";


        #region Constructor

        /// <summary>
        /// Stores the unit of work; no null check is made here.
        /// </summary>
        public ArticuloService(IUnitOfWork context)
        {
            _context = context;
        }

        #endregion

        #region METODOS PUBLICOS

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the article code, any other leading character searches by name. "", "*", "?",
        /// ";" and a lone "." return null. Each article comes with the names of its section, family,
        /// subfamily, brand and supplier, its supplier's reference and price and its stock summed
        /// over its stock rows.
        /// </summary>
        public List<ArticuloBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<ArticuloBusquedaRapidaDTO> articulosEncontrados = null;
            Specification<Articulo> articuloSpecification = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                // The text after the first character: "ABC" for ".ABC", and "" for a one-character
                // filter, which is why a lone "." builds no specification.
                string s = filtro.Substring(1);
                // Navigation properties to load eagerly, so the Seccion, Familia, Subfamilia,
                // Marca and Proveedor names read in the projection below are already populated;
                // both query paths pass it.
                string incluir = "Seccion, Familia, Subfamilia, Marca, Proveedor";
                IQueryable<Articulo> articulos = null;
                switch (filtro[0])
                {
                    case '%':
                        articulos = _context.ArticuloRepositorio.GetAll(incluir);
                        break;
                    case '.':
                        if (s != "")
                            articuloSpecification = new CodigoIgualSpecification(s);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        // Here the specification gets the whole upper-cased filter, first
                        // character included.
                        articuloSpecification = new NombreArticuloContieneSpecification(filtro);
                        break;
                }
                if (articuloSpecification != null)
                {
                    // The repository receives the predicate and the same include list; the middle
                    // argument is passed as null.
                    articulos = _context.ArticuloRepositorio.Get(articuloSpecification.SatisfiedBy(), null, incluir);
                }

                if (articulos != null)
                {
                    // Loads every stock row once and groups it by article id. A lookup returns an
                    // empty sequence for a missing key, so an article with no stock rows sums to 0
                    // instead of failing.
                    var existencias = _context.LExistenciaRepositorio.GetAll().ToLookup(l => l.IdArticulo);
                    // All supplier references are held in memory for the whole search and matched
                    // per article below.
                    var referencias = _context.ArticuloProveedorRepositorio.GetAll().ToList();
                    // AsEnumerable moves the projection into memory, so the lambda can use the
                    // lookup, the reference list and null-conditional operators.
                    articulosEncontrados = articulos.AsEnumerable().Select(a =>
                    {
                        // Matches on both the article and the article's own supplier. With no
                        // match, Referencia_Pro is null and PrecioCompra falls back to 0.
                        var refPro = referencias.FirstOrDefault(r => r.IdArticulo == a.Id && r.IdProveedor == a.IdProveedor);
                        // Disponible and Reservado come from the same stock rows, so with 10
                        // available and 3 reserved DisponibleNeto is 7.
                        var disponible = existencias[a.Id].Sum(l => l.Disponible);
                        var reservado = existencias[a.Id].Sum(l => l.Reservado);
                        return new ArticuloBusquedaRapidaDTO()
                        {
                            Id = a.Id,
                            CodArticulo = a.CodArticulo,
                            Referencia_Pro = refPro?.Referencia,
                            Descripcion = a.Descripcion,
                            CodigoEan = a.CodigoEan,
                            Pvp = a.Pvp,
                            Upc = a.Upc,
                            PrecioCompra = refPro?.Precio ?? 0,
                            IdImpuesto = a.IdIva,
                            Seccion = a.Seccion?.Nombre,
                            Familia = a.Familia?.Nombre,
                            Subfamilia = a.Subfamilia?.Nombre,
                            Proveedor = a.Proveedor?.Nombre,
                            Marca = a.Marca?.Nombre,
                            IdMarca = a.IdMarca,
                            FechaAlta = a.FechaAlta ?? DateTime.MinValue,
                            FechaModificacion = a.FechaModificacion ?? DateTime.MinValue,
                            Disponible = disponible,
                            Reservado = reservado,
                            DisponibleNeto = disponible - reservado,
                            Pedido = existencias[a.Id].Sum(l => l.Pedido)
                        };
                    }).ToList();
                }
            }
            return articulosEncontrados;
        }

        /// <summary>
        /// Eagerly loads each article's Iva navigation before materialising the list.
        /// </summary>
        public List<Articulo> ObtenerTodos()
        {
            return _context.ArticuloRepositorio.GetAll("Iva").ToList();
        }

        /// <summary>
        /// Hands the lookup straight to the repository's Obtener.
        /// </summary>
        public Articulo Obtener(int id)
        {
            return _context.ArticuloRepositorio.Obtener(id);
        }

        /// <summary>
        /// Builds a small DTO from one article. The connection switch runs before GetById, so the
        /// read and the stock query both hit the chosen database. EsLotes is true only when
        /// ControlLotes is exactly "S".
        /// </summary>
        public ArticuloDTO ObtenerPorId(int idArticulo, string conexionBd)
        {
            ArticuloDTO articulo = new ArticuloDTO();

            if (!string.IsNullOrEmpty(conexionBd))
            {
                // Replaces the connection string on the shared context itself, not on a copy, so
                // later calls through this unit of work use this database too.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            Articulo articuloBd = _context.ArticuloRepositorio.GetById(idArticulo);

            articulo.Id = articuloBd.Id;
            articulo.Nombre = articuloBd.Modelo;
            articulo.Color = articuloBd.Color;
            articulo.Imagen = articuloBd.NombreFoto;
            articulo.Importe = articuloBd.Pvp;
            articulo.EsCocina = articuloBd.EsCocina;
            articulo.EsLotes = articuloBd.ControlLotes == "S";
            articulo.IdComentarios_Grupo = articuloBd.IdComentarios_Grupo;
            // The stock figure comes from the repository's ObtenerDisponible for this article id,
            // not from the article row.
            articulo.Stock = _context.LExistenciaRepositorio.ObtenerDisponible(articulo.Id);

            return articulo;
        }


        /// <summary>
        /// An empty conexionBd keeps whatever connection string the context already has.
        /// </summary>
        public List<ArticuloPrestaDTO> ObtenerCombinaciones(string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            //ejecutamos la consulta
            DataTable datos = Servicios.FirebirdService.ConsultaSql(SqlArticulosCombinaciones, _context.Contexto.Database.Connection.ConnectionString);

            // The combination query returns no names, prices or packaging, so the mapper sets
            // those to their defaults.
            return ObtenerListaArticulosPresta(datos);
        }


        /// <summary>
        /// The int idArticulo is formatted into all four {0} slots of SqlLotes, so the query is
        /// limited to that one article.
        /// </summary>
        public List<LotesDto> ObtenerLotes(int idArticulo, string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            //obtenemos la sql
            string strSql = string.Format(SqlLotes, idArticulo);

            //ejecutamos la consulta
            DataTable datos = Servicios.FirebirdService.ConsultaSql(strSql, _context.Contexto.Database.Connection.ConnectionString);
            return ObtenerListaLotes(datos);
        }

        /// <summary>
        /// Each value is turned into text and parsed back. A NULL expiry or best-before date
        /// becomes "", which DateTime.Parse rejects, and dates are read in the current culture's
        /// format.
        /// </summary>
        private List<LotesDto> ObtenerListaLotes(DataTable datos)
        {
            List<LotesDto> listaLotes = (from fila in datos.Rows.Cast<DataRow>()
                                         select new LotesDto
                                         {
                                             // Cantidad starts at 0 for every lot; only the stock
                                             // comes from the query.
                                             IdLote = Int32.Parse(fila["IDLOTE"].ToString()),
                                             IdLocalLote = Int32.Parse(fila["IDLOCALLOTE"].ToString()),
                                             NumLote = fila["NUMLOTE"].ToString(),
                                             Caducidad = DateTime.Parse(fila["CADUCIDAD"].ToString()),
                                             Preferentemente = DateTime.Parse(fila["PREFERENTEMENTE"].ToString()),
                                             Stock = decimal.Parse(fila["STOCK"].ToString()),
                                             Cantidad = new decimal(0) //inicializamos en 0 que es la cantidad que nos viene del pedido web
                                         }).ToList();
            return listaLotes;
        }

        #endregion


        /// <summary>
        /// Returns the articles created or modified since the given date, with no web filter.
        /// </summary>
        public List<ArticuloPrestaDTO> Obtener(string fechaModificacion, string conexionBd = "")
        {
            if (!string.IsNullOrEmpty(conexionBd))
            {
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }

            //cambiamos el formato de la fecha
            DateTime fecha;
            // Dashes become slashes so dash-separated dates parse like slash-separated ones; a
            // null argument stays null.
            fechaModificacion = fechaModificacion?.Replace("-", "/");
            // The result of TryParse is ignored. A failed parse leaves fecha at DateTime.MinValue,
            // which the next line catches.
            DateTime.TryParse(fechaModificacion, out fecha);

            //si no es una fecha válida buscamos desde hace 20 años
            if (fecha == DateTime.MinValue) fecha = DateTime.Now.AddYears(-20);  //le ponemos 20 años

            //obtenemos la sql
            string strSql = string.Format(SqlArticulos, fecha.ToString("MM/dd/yyyy HH:mm:ss"));

            //ejecutamos la consulta
            DataTable datos = Servicios.FirebirdService.ConsultaSql(strSql, _context.Contexto.Database.Connection.ConnectionString);

            //formateamos la respuesta a la nuestra
            return ObtenerListaArticulosPresta(datos);
        }

        /// <summary>
        /// Serves both article queries. Each field is read only when its column exists in the
        /// DataTable, and otherwise gets 0, "", false or DateTime.Now. A column that exists but
        /// holds NULL turns into "", which the numeric and date parses reject.
        /// </summary>
        private List<ArticuloPrestaDTO> ObtenerListaArticulosPresta(DataTable datos)
        {
            //formateamos la respuesta a la nuestra
            var articulos = new List<ArticuloPrestaDTO>();
            foreach (DataRow fila in datos.Rows)
            {
                var nuevo = new ArticuloPrestaDTO();
                nuevo.IdArticulo = datos.Columns.Contains("ART_ID") ? Int32.Parse(fila["ART_ID"].ToString()) : 0;
                nuevo.IdSeccion = datos.Columns.Contains("ART_IDSECCION") ? Int32.Parse(fila["ART_IDSECCION"].ToString()) : 0;
                nuevo.Seccion = datos.Columns.Contains("SEC_NOMBRE") ? fila["SEC_NOMBRE"].ToString() : "";
                nuevo.IdFamilia = datos.Columns.Contains("ART_IDFAMILIA") ? Int32.Parse(fila["ART_IDFAMILIA"].ToString()) : 0;
                nuevo.Familia = datos.Columns.Contains("FAM_NOMBRE") ? fila["FAM_NOMBRE"].ToString() : "";
                nuevo.IdSubfamilia = datos.Columns.Contains("ART_IDSUBFAMILIA") ? Int32.Parse(fila["ART_IDSUBFAMILIA"].ToString()) : 0;
                nuevo.Subfamilia = datos.Columns.Contains("SFA_NOMBRE") ? fila["SFA_NOMBRE"].ToString() : "";
                nuevo.IdMarca = datos.Columns.Contains("ART_IDMARCA") ? Int32.Parse(fila["ART_IDMARCA"].ToString()) : 0;
                nuevo.IdProveedor = datos.Columns.Contains("ART_IDPROVEEDOR") ? Int32.Parse(fila["ART_IDPROVEEDOR"].ToString()) : 0;
                // The size-line and colour ids come from COALESCE in the stock and combination
                // queries, so a missing join reads as 0.
                nuevo.IdLtallaje = datos.Columns.Contains("LTA_ID") ? Int32.Parse(fila["LTA_ID"].ToString()) : 0;
                nuevo.IdColor = datos.Columns.Contains("COL_ID") ? Int32.Parse(fila["COL_ID"].ToString()) : 0;
                nuevo.CodArticulo = datos.Columns.Contains("ART_CODARTICULO") ? fila["ART_CODARTICULO"].ToString() : "";
                nuevo.CodEan = datos.Columns.Contains("ART_CODIGOEAN") ? fila["ART_CODIGOEAN"].ToString() : "";
                nuevo.Modelo = datos.Columns.Contains("ART_MODELO") ? fila["ART_MODELO"].ToString() : "";
                nuevo.Descripcion = datos.Columns.Contains("ART_DESCRIPCION") ? fila["ART_DESCRIPCION"].ToString() : "";
                nuevo.ObservacionesWeb = datos.Columns.Contains("ART_OBSERVACIONESWEB") ? fila["ART_OBSERVACIONESWEB"].ToString() : "";
                // True only when the column exists and holds exactly "S".
                nuevo.EstaEnDesuso = datos.Columns.Contains("ART_ESTAENDESUSO") && fila["ART_ESTAENDESUSO"].ToString() == "S";
                nuevo.EsWeb = datos.Columns.Contains("ART_ESWEB") && fila["ART_ESWEB"].ToString() == "S";
                nuevo.NombreFoto = datos.Columns.Contains("ART_NOMBREFOTO") ? fila["ART_NOMBREFOTO"].ToString() : "";
                nuevo.TasaIva = datos.Columns.Contains("IVT_TASAIVA") ? decimal.Parse(fila["IVT_TASAIVA"].ToString()) : new decimal(0);
                // Prices have "." swapped for "," before parsing, so "12.50" becomes "12,50". That
                // reads as 12.50 only under a culture whose decimal separator is a comma. The tax
                // rate, weights and measures are parsed without this swap.
                nuevo.PvpWeb = datos.Columns.Contains("ART_PVPWEB") ? decimal.Parse(fila["ART_PVPWEB"].ToString().Replace(".", ",")) : new decimal(0);
                nuevo.PvpWebSinIva = datos.Columns.Contains("ART_PVPWEBSINIVA") ? decimal.Parse(fila["ART_PVPWEBSINIVA"].ToString().Replace(".", ",")) : new decimal(0);
                nuevo.PvpWeb2 = datos.Columns.Contains("ART_PVP2WEB") ? decimal.Parse(fila["ART_PVP2WEB"].ToString().Replace(".", ",")) : new decimal(0);
                nuevo.PvpWeb2SinIva = datos.Columns.Contains("ART_PVP2WEBSINIVA") ? decimal.Parse(fila["ART_PVP2WEBSINIVA"].ToString().Replace(".", ",")) : new decimal(0);
                nuevo.PvpWeb3 = datos.Columns.Contains("ART_PVP3WEB") ? decimal.Parse(fila["ART_PVP3WEB"].ToString().Replace(".", ",")) : new decimal(0);
                nuevo.PvpWeb3SinIva = datos.Columns.Contains("ART_PVP3WEBSINIVA") ? decimal.Parse(fila["ART_PVP3WEBSINIVA"].ToString().Replace(".", ",")) : new decimal(0);
                // Without the column, both dates default to the current time rather than to a
                // fixed minimum.
                nuevo.fechaAlta = datos.Columns.Contains("ART_FECHAALTA") ? DateTime.Parse(fila["ART_FECHAALTA"].ToString()) : DateTime.Now;
                nuevo.fechaModificacion = datos.Columns.Contains("ART_FECHAMODIFICACION") ? DateTime.Parse(fila["ART_FECHAMODIFICACION"].ToString()) : DateTime.Now;
                nuevo.IdEmbalaje = datos.Columns.Contains("EMB_ID") ? Int32.Parse(fila["EMB_ID"].ToString()) : 0;
                nuevo.Embalaje = datos.Columns.Contains("EMB_NOMBRE") ? fila["EMB_NOMBRE"].ToString() : "";
                nuevo.Peso = datos.Columns.Contains("EMB_PESO") ? decimal.Parse(fila["EMB_PESO"].ToString()) : new decimal(0);
                nuevo.Largo = datos.Columns.Contains("EMB_LARGO") ? decimal.Parse(fila["EMB_LARGO"].ToString()) : new decimal(0);
                nuevo.Ancho = datos.Columns.Contains("EMB_ANCHO") ? decimal.Parse(fila["EMB_ANCHO"].ToString()) : new decimal(0);
                nuevo.Alto = datos.Columns.Contains("EMB_ALTO") ? decimal.Parse(fila["EMB_ALTO"].ToString()) : new decimal(0);
                // Only the stock and combination queries return LEX_DISPONIBLE; for SqlArticulos
                // the stock stays 0.
                nuevo.Stock = datos.Columns.Contains("LEX_DISPONIBLE") ? decimal.Parse(fila["LEX_DISPONIBLE"].ToString()) : new decimal(0);
                articulos.Add(nuevo);
            }
            return articulos;
        }
    }
}
