/*
 * Computes sales, cost and gross-margin figures by building Firebird SQL text and running it
 * through FirebirdService against the connection string of the injected unit of work. Every query
 * derives the net line amount the same way: the line import less the delivery-note discount, then
 * less the invoice discount. ObtenerTotalesVentas and the Desglose methods get period bounds from
 * CalcularFechas and run one query for the current period and one for the comparison period. The
 * Desglose methods pass both result tables to CalcularDesglose. The Comparativa methods query
 * whole calendar years and pass the rows and a year count to ObtenerComparativa.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using VeltaVik.GarlaTo.Servicios.DTOs.BI;
using System.Data.SqlClient;
using VeltaVik.GarlaTo.Dominio;


namespace VeltaVik.GarlaTo.Servicios
{
    public partial class BIService:IBIService
    {

        /// <summary>
        /// Sums net import and cost over all matched lines. The net amount applies the discounts in
        /// sequence. For example, LAC_IMPORTE 100 with ACL_TASADTO 10 gives 90, and FCL_TASADTO 5
        /// then takes 4.5 more, leaving 85.5. Cost is LAC_UPC times LAC_CANTIDAD. The trailing
        /// space lets further fragments be appended directly.
        /// </summary>
        private const string SqlSelect = "SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE,SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ";
        /// <summary>
        /// Same net-import sum as SqlSelect, but without the cost column.
        /// </summary>
        private const string SqlSelect2 = "SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE ";
        /// <summary>
        /// Chains invoices to delivery notes and delivery notes to their lines. Each join matches
        /// on both an id and a local id, so records from different locals with equal ids stay
        /// apart.
        /// </summary>
        private const string SqlFrom = "FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ";
        /// <summary>
        /// {0} is the lower and {1} the upper bound, and BETWEEN includes both ends. The values are
        /// inserted as text inside quotes, so they must already be in a form Firebird can cast to
        /// timestamp.
        /// </summary>
        private const string SqlWhere = "WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) ";
        /// <summary>
        /// Drops groups whose net import and cost both sum to zero. A group with only one of them
        /// non-zero is kept.
        /// </summary>
        private const string SqlHaving = "HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) ";
        /// <summary>
        /// Variant that keeps a group only when its net import sum is non-zero, whatever its cost.
        /// </summary>
        private const string SqlHaving2 = "HAVING SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 ";
        /// <summary>
        /// Inner select yields one row per line. {0} and {1} are SQL column expressions for the id
        /// and name, and each row also carries the invoice year. The outer query, closed by
        /// SqlGroupCmp, then sums per id, name and year.
        /// </summary>
        private const string SqlSelectCmp = "SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM (SELECT {0} AS ID, {1} AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ";
        /// <summary>
        /// {2} and {3} are years written month-first. For example, 2019 and 2023 cover 01/01/2019
        /// to 12/31/2023 23:59:59.
        /// </summary>
        private const string SqlWhereCmp = "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ";
        /// <summary>
        /// Closes the derived table. Results come newest year first and, within a year, largest net
        /// import first.
        /// </summary>
        private const string SqlGroupCmp = ") GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC";

        /// <summary>
        /// Source of the connection string, read again on each query call.
        /// </summary>
        private IUnitOfWork _context;

        public BIService(IUnitOfWork context)
        {     
            _context = context;
        }

        /// <summary>
        /// Returns current and comparison-period totals in one object. Each figure is set only when
        /// its query returns a non-null value.
        /// </summary>
        public TotalesVentasBI ObtenerTotalesVentas(int periodo, int intervalo, string desde, string fechaFin)
        {

            //calculamos fechas periodo
            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            // The date list is read in pairs. fechas[1] and fechas[0] are the current period's
            // lower and upper bounds, and fechas[3] and fechas[2] are the comparison period's.
            string sql =string.Format(SqlSelect + SqlFrom + SqlWhere ,fechas[1], fechas[0]);


            // With no GROUP BY, the aggregate normally comes back as a single row whose sums are
            // NULL when no lines match, hence the IsNull checks below.
            DataTable myDataTable = FirebirdService.ConsultaSql(sql, _context.Contexto.Database.Connection.ConnectionString); 
            

            TotalesVentasBI oTotales = new TotalesVentasBI();

            if (myDataTable.Rows.Count > 0)
            {

                if (!myDataTable.Rows[0].IsNull("IMPORTE"))
                {
                    // The DOUBLE PRECISION sum is converted to decimal and rounded to two places.
                    oTotales.Ventas = Convert.ToDecimal(myDataTable.Rows[0]["IMPORTE"]);
                    oTotales.Ventas = Decimal.Round(oTotales.Ventas, 2);
                }

                if (!myDataTable.Rows[0].IsNull("COSTE"))
                {
                    // Cost is read through its string form and rounded to two places.
                    oTotales.CosteVentas += Decimal.Parse(myDataTable.Rows[0]["COSTE"].ToString());
                    oTotales.CosteVentas = Decimal.Round(oTotales.CosteVentas, 2);
                }

                // Margin is taken from the already rounded values. For example, 1234.567 and
                // 800.004 round to 1234.57 and 800.00, giving 434.57.
                oTotales.MargenBruto = oTotales.Ventas - oTotales.CosteVentas;
            }

            //calculamos fechas periodo anterior
            
            string sql2 = string.Format(SqlSelect + SqlFrom + SqlWhere, fechas[3], fechas[2] );

            // Same query and handling as above, with the comparison-period bounds fechas[3] and
            // fechas[2] filling the Ant fields.
            myDataTable = FirebirdService.ConsultaSql(sql2, _context.Contexto.Database.Connection.ConnectionString);

            if (myDataTable.Rows.Count > 0)
            {
                if (!myDataTable.Rows[0].IsNull("IMPORTE"))
                {
                    oTotales.VentasAnt = Convert.ToDecimal(myDataTable.Rows[0]["IMPORTE"]);
                    oTotales.VentasAnt = Decimal.Round(oTotales.VentasAnt, 2);
                }
                if (!myDataTable.Rows[0].IsNull("COSTE"))
                {
                    oTotales.CosteVentasAnt += Decimal.Parse(myDataTable.Rows[0]["COSTE"].ToString());
                    oTotales.CosteVentasAnt = Decimal.Round(oTotales.CosteVentasAnt, 2);
                }
                oTotales.MargenBrutoAnt = oTotales.VentasAnt - oTotales.CosteVentasAnt;
            }
            return oTotales;
        }

        #region Desgloses

            /// <summary>
            /// Breakdown by section: each article line is joined to its article and the article's
            /// section, and sums are grouped per section id and name.
            /// </summary>
            public List<DesgloseBI> VentasDesgloseSecciones(int periodo, int intervalo, string desde, string fechaFin)
            {
                List<DesgloseBI> desgloceVentas;

                //calculamos fechas periodo 
                List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

                // The WHERE clause is already formatted here. sql is current period and sql2 is
                // the comparison period. Groups are ordered by net import, highest first.
                string sql = SqlSelect + ",SEC.SEC_ID AS ID, SEC.SEC_NOMBRE AS NOMBRE " + SqlFrom + "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION " + string.Format(SqlWhere, fechas[1], fechas[0]) + "GROUP BY SEC.SEC_ID, SEC.SEC_NOMBRE " + SqlHaving + "ORDER BY IMPORTE DESC" ;
                string sql2 = SqlSelect + ",SEC.SEC_ID AS ID, SEC.SEC_NOMBRE AS NOMBRE " + SqlFrom + "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION " + string.Format(SqlWhere, fechas[3], fechas[2])+ "GROUP BY SEC.SEC_ID, SEC.SEC_NOMBRE " + SqlHaving + "ORDER BY IMPORTE DESC";

                // Current-period and comparison tables are fetched one after the other, then
                // combined by CalcularDesglose.
                DataTable myDataTable = FirebirdService.ConsultaSql(string.Format(sql, fechas[1], fechas[0]), _context.Contexto.Database.Connection.ConnectionString); //resultado periodo
                DataTable myDataTable2 = FirebirdService.ConsultaSql(string.Format(sql2, fechas[3], fechas[2]), _context.Contexto.Database.Connection.ConnectionString);       //resultado comparativa


                //obtenemos desglose
                desgloceVentas = CalcularDesglose(myDataTable, myDataTable2);


                return desgloceVentas;
            }


            /// <summary>
            /// desde is a start year. Whole years from January of desde through December of last
            /// year are queried, and ObtenerComparativa receives the span length. For example,
            /// desde 2019 in 2024 passes 5.
            /// </summary>
            public List<VentasAnoBI> VentasComparativaSecciones(int desde)
            {
                List<VentasAnoBI> comparativaVentas;

                //obtenemos el año actual
                int anoH = DateTime.Now.Year;

               
                // Fills SqlSelectCmp's id and name slots with section columns, and the year slots
                // with desde and the year before the current one.
                string sql = string.Format(SqlSelectCmp + "FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION " + SqlWhereCmp + SqlGroupCmp,"SEC.SEC_ID", "SEC.SEC_NOMBRE" , desde, anoH - 1);

                DataSet ds = FirebirdService.ObtenerDataset(sql, _context.Contexto.Database.Connection.ConnectionString);

                // Only the first table of the returned DataSet is used.
                DataTable dt = ds.Tables[0];

                comparativaVentas = ObtenerComparativa(dt, anoH - desde);
                

                return comparativaVentas;
            }

            /// <summary>
            /// Breakdown by company: each line's origin local (LAC_IDLOCALORIGEN) is joined to its
            /// local and then to that local's company, grouped per company id and commercial name.
            /// </summary>
            public List<DesgloseBI> VentasDesgloseEmpresas(int periodo, int intervalo, string desde, string fechaFin)
            {
                List<DesgloseBI> desgloceVentas;

                //calculamos fechas periodo 
                List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

                // Same structure as the section breakdown, differing only in the joins and the
                // grouping columns.
                string sql = SqlSelect + ",EMS.EMS_ID AS ID, EMS.EMS_NOMBRECOMERCIAL AS NOMBRE " + SqlFrom + "JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC.LOC_IDEMPRESA " + string.Format(SqlWhere, fechas[1], fechas[0]) + "GROUP BY EMS.EMS_ID, EMS.EMS_NOMBRECOMERCIAL " + SqlHaving + "ORDER BY IMPORTE DESC";
                string sql2 = SqlSelect + ",EMS.EMS_ID AS ID, EMS.EMS_NOMBRECOMERCIAL AS NOMBRE " + SqlFrom + "JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC.LOC_IDEMPRESA " + string.Format(SqlWhere, fechas[3], fechas[2]) + "GROUP BY EMS.EMS_ID, EMS.EMS_NOMBRECOMERCIAL " + SqlHaving + "ORDER BY IMPORTE DESC";

                DataTable myDataTable = FirebirdService.ConsultaSql(string.Format(sql, fechas[1], fechas[0]), _context.Contexto.Database.Connection.ConnectionString); //resultado periodo
                DataTable myDataTable2 = FirebirdService.ConsultaSql(string.Format(sql2, fechas[3], fechas[2]), _context.Contexto.Database.Connection.ConnectionString);       //resultado comparativa


                //obtenemos desglose
                desgloceVentas = CalcularDesglose(myDataTable, myDataTable2);


                return desgloceVentas;
            }

            /// <summary>
            /// Year comparison per company, built from SqlSelectCmp with company columns and the
            /// same year span as the other comparisons.
            /// </summary>
            public List<VentasAnoBI> VentasComparativaEmpresas(int desde)
            {
                List<VentasAnoBI> comparativaVentas;

                //obtenemos el año actual
                int anoH = DateTime.Now.Year;

                string sql = string.Format(SqlSelectCmp + "FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC.LOC_IDEMPRESA " + SqlWhereCmp + SqlGroupCmp, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL", desde, anoH - 1);

                DataSet ds = FirebirdService.ObtenerDataset(sql, _context.Contexto.Database.Connection.ConnectionString);

                DataTable dt = ds.Tables[0];

                comparativaVentas = ObtenerComparativa(dt, anoH - desde);


                return comparativaVentas;
            }

            /// <summary>
            /// Breakdown by invoice series. The lines need no extra join because the series is on
            /// the invoice itself.
            /// </summary>
            public List<DesgloseBI> VentasDesgloseSeries(int periodo, int intervalo, string desde, string fechaFin)
            {
                List<DesgloseBI> desgloceVentas;

                //calculamos fechas periodo 
                List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

                // Groups only by FCL_SERIE, so ID is the constant 0 and each series is told apart
                // by its NOMBRE alone.
                string sql = SqlSelect + ",0 AS ID, FCL.FCL_SERIE AS NOMBRE " + SqlFrom + string.Format(SqlWhere, fechas[1], fechas[0]) + "GROUP BY FCL.FCL_SERIE " + SqlHaving + "ORDER BY IMPORTE DESC";
                string sql2 = SqlSelect + ",0 AS ID, FCL.FCL_SERIE AS NOMBRE " + SqlFrom + string.Format(SqlWhere, fechas[3], fechas[2]) + "GROUP BY FCL.FCL_SERIE " + SqlHaving + "ORDER BY IMPORTE DESC";

                DataTable myDataTable = FirebirdService.ConsultaSql(string.Format(sql, fechas[1], fechas[0]), _context.Contexto.Database.Connection.ConnectionString); //resultado periodo
                DataTable myDataTable2 = FirebirdService.ConsultaSql(string.Format(sql2, fechas[3], fechas[2]), _context.Contexto.Database.Connection.ConnectionString);       //resultado comparativa


                //obtenemos desglose
                desgloceVentas = CalcularDesglose(myDataTable, myDataTable2);


                return desgloceVentas;
            }


            /// <summary>
            /// Year comparison per invoice series. It uses its own query text rather than
            /// SqlSelectCmp because there is no id column to group by.
            /// </summary>
            public List<VentasAnoBI> VentasComparativaSeries(int desde)
            {
                List<VentasAnoBI> comparativaVentas;

                //obtenemos el año actual
                int anoH = DateTime.Now.Year;

                // Here {0} and {1} are the start and end years. Every row's ID is 0, and grouping
                // is by series name and year.
                string sql = "SELECT 0 AS ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM (SELECT FCL.FCL_SERIE AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) GROUP BY NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC";

                // Fills the start year with desde and the end year with the year before the
                // current one.
                string sql2 = string.Format(sql, desde, anoH - 1);

                DataSet ds = FirebirdService.ObtenerDataset(sql2, _context.Contexto.Database.Connection.ConnectionString);

                DataTable dt = ds.Tables[0];

                comparativaVentas = ObtenerComparativa(dt, anoH - desde);


                return comparativaVentas;
            }


            /// <summary>
            /// Breakdown by the local each line originates from, named by LOC_SH.
            /// </summary>
            public List<DesgloseBI> VentasDesgloseLocales(int periodo, int intervalo, string desde, string fechaFin)
            {
                List<DesgloseBI> desgloceVentas;

                //calculamos fechas periodo 
                List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

                // Groups per local id and LOC_SH, with the same HAVING filter and ordering as the
                // other breakdowns.
                string sql = SqlSelect + ",LOC.LOC_ID AS ID, LOC.LOC_SH AS NOMBRE " + SqlFrom + "JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN " + string.Format(SqlWhere, fechas[1], fechas[0]) + "GROUP BY LOC.LOC_ID, LOC.LOC_SH " + SqlHaving + "ORDER BY IMPORTE DESC";
                string sql2 = SqlSelect + ",LOC.LOC_ID AS ID, LOC.LOC_SH AS NOMBRE " + SqlFrom + "JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN " + string.Format(SqlWhere, fechas[3], fechas[2]) + "GROUP BY LOC.LOC_ID, LOC.LOC_SH " + SqlHaving + "ORDER BY IMPORTE DESC";

                DataTable myDataTable = FirebirdService.ConsultaSql(string.Format(sql, fechas[1], fechas[0]), _context.Contexto.Database.Connection.ConnectionString); //resultado periodo
                DataTable myDataTable2 = FirebirdService.ConsultaSql(string.Format(sql2, fechas[3], fechas[2]), _context.Contexto.Database.Connection.ConnectionString);       //resultado comparativa


                //obtenemos desglose
                desgloceVentas = CalcularDesglose(myDataTable, myDataTable2);


                return desgloceVentas;
            }


            /// <summary>
            /// Year comparison per origin local, written inline with {0} and {1} as the start and
            /// end years.
            /// </summary>
            public List<VentasAnoBI> VentasComparativaLocales(int desde)
            {
                List<VentasAnoBI> comparativaVentas;

                //obtenemos el año actual
                int anoH = DateTime.Now.Year;

                // Per-line rows are tagged with the local id, LOC_SH and year, then summed per id,
                // name and year.
                string sql = "SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM (SELECT LOC.LOC_ID AS ID, LOC.LOC_SH AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC";

                string sql2 = string.Format(sql, desde, anoH - 1);

                DataSet ds = FirebirdService.ObtenerDataset(sql2, _context.Contexto.Database.Connection.ConnectionString);

                DataTable dt = ds.Tables[0];

                comparativaVentas = ObtenerComparativa(dt, anoH - desde);


                return comparativaVentas;
            }

            /// <summary>
            /// Breakdown by employee, linked through the line's LAC_IDVENDEDOR.
            /// </summary>
            public List<DesgloseBI> VentasDesgloseEmpleados(int periodo, int intervalo, string desde, string fechaFin)
            {
                List<DesgloseBI> desgloceVentas;

                //calculamos fechas periodo 
                List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

                // Inner join, so lines whose LAC_IDVENDEDOR matches no EMPLEADO row are left out
                // of the result.
                string sql = SqlSelect + ",EMP.EMP_ID AS ID, EMP.EMP_SH AS NOMBRE " + SqlFrom + "JOIN EMPLEADO EMP ON EMP_ID = LAC_IDVENDEDOR " + string.Format(SqlWhere, fechas[1], fechas[0]) + "GROUP BY EMP.EMP_ID, EMP.EMP_SH " + SqlHaving + "ORDER BY IMPORTE DESC";
                string sql2 = SqlSelect + ",EMP.EMP_ID AS ID, EMP.EMP_SH AS NOMBRE " + SqlFrom + "JOIN EMPLEADO EMP ON EMP_ID = LAC_IDVENDEDOR " + string.Format(SqlWhere, fechas[3], fechas[2]) + "GROUP BY EMP.EMP_ID, EMP.EMP_SH " + SqlHaving + "ORDER BY IMPORTE DESC";

                DataTable myDataTable = FirebirdService.ConsultaSql(string.Format(sql, fechas[1], fechas[0]), _context.Contexto.Database.Connection.ConnectionString); //resultado periodo
                DataTable myDataTable2 = FirebirdService.ConsultaSql(string.Format(sql2, fechas[3], fechas[2]), _context.Contexto.Database.Connection.ConnectionString);       //resultado comparativa


                //obtenemos desglose
                desgloceVentas = CalcularDesglose(myDataTable, myDataTable2);


                return desgloceVentas;
            }

            #endregion
    }
}
