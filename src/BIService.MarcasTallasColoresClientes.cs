/*
 * Builds sales reports by brand, size, colour and customer, plus a customer-by-section breakdown,
 * by running Firebird SQL over invoices (FACTURACL), delivery notes (ALBARANCL) and their lines
 * (LALBARANCL). Each Desglose method gets four dates from CalcularFechas and runs one grouped
 * query for a current window and again for an earlier window. It then passes both tables to
 * CalcularDesglose. Each Comparativa method queries whole years from desde through last year and
 * passes the table, with the number of years, to ObtenerComparativa. Every query uses the same net
 * amount and cost formulas, and the date bounds are written into the SQL text with string.Format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using System.Data;
using VeltaVik.GarlaTo.Servicios.DTOs.BI;

namespace VeltaVik.GarlaTo.Servicios
{
    public partial class BIService:IBIService
    {
        /// <summary>
        /// Both brand windows use the same SQL text and change only the two bounds in the BETWEEN.
        /// The two tables therefore have the same columns (IMPORTE, COSTE, ID, NOMBRE) for
        /// CalcularDesglose to compare.
        /// </summary>
        public List<DesgloseBI> VentasDesgloseMarcas(int periodo, int intervalo, string desde, string fechaFin)
        {
            List<DesgloseBI> resultados;

            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            // IMPORTE is the net line amount: the delivery-note discount comes off LAC_IMPORTE,
            // then the invoice discount comes off what remains. For LAC_IMPORTE 100, ACL_TASADTO
            // 10 and FCL_TASADTO 5 that is 100 - 10 = 90, then 90 - 4.5 = 85.5. COSTE is unit cost
            // times quantity. The LEFT JOIN keeps lines whose article has no brand, grouped under
            // a NULL ID with the name 'VACIO'. HAVING drops groups whose summed amount and summed
            // cost are both zero.
            string sql = "SELECT " +

                "SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE," +

                "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ," +
                "MAR.MAR_ID AS ID, " +
                "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END AS NOMBRE " +
     
                "FROM FACTURACL FCL " +
                "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO " +
                "LEFT JOIN MARCAS MAR ON MAR_ID = ART.ART_IDMARCA " +

                "WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) " +
                "GROUP BY MAR.MAR_ID, MAR.MAR_NOMBRE " +
                "HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                    "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR " +
                    "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) " +
                "ORDER BY IMPORTE DESC";

            // The value at index 1 fills the lower bound and index 0 the upper, so each pair from
            // CalcularFechas is read end-first. The values are pasted inside quotes, so they must
            // already be text that Firebird can cast to timestamp.
            string sqlActual = string.Format(sql, fechas[1], fechas[0]);
            DataTable datosActuales = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            // Indexes 3 and 2 give the earlier comparison window in the same end-first order. Both
            // queries run one after the other with the connection string taken from the EF
            // context.
            string sqlAnterior = string.Format(sql, fechas[3], fechas[2]);
            DataTable datosAnteriores = FirebirdService.ConsultaSql(sqlAnterior, _context.Contexto.Database.Connection.ConnectionString);

            // The current-window table is passed first and the earlier one second; swapping them
            // would swap the roles of the two periods.
            resultados = CalcularDesglose(datosActuales, datosAnteriores);

            return resultados;
        }

        /// <summary>
        /// Yearly brand comparison. The current year is left out because the upper bound is 31
        /// December of the previous year.
        /// </summary>
        public List<VentasAnoBI> VentasComparativaMarcas(int desde)
        {
            List<VentasAnoBI> resultados;

            int ano = DateTime.Now.Year;

            // The inner select gives one row per invoice line with its year, brand, net amount and
            // cost. The outer select sums them per brand and year, so a brand appears once for
            // each year in which it has lines. Here a missing brand gets ID 0 rather than NULL,
            // unlike the brand breakdown. Rows come newest year first, and by largest amount
            // within a year.
            string sql = "SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE " +
                    "FROM (" +
                        "SELECT CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END AS ID, " +
                        "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END AS NOMBRE," +
                        "EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, " +
                        "CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                        "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, " +
                        "(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE FROM FACTURACL FCL " +
                        "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                        "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                        "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO " +
                        "LEFT JOIN MARCAS MAR ON MAR_ID = ART.ART_IDMARCA " +
                        "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)" +
                    ") " +
                    "GROUP BY ID, NOMBRE, ANO " +
                    "ORDER BY ANO DESC,IMPORTE DESC";

            // The year literals are written month/day/year, with desde filling the start year and
            // ano - 1 the end year. For desde three below the current year, the window covers
            // those three full years and ends last year.
            string sqlDatos = string.Format(sql, desde, ano - 1);
            // The comparisons read through ObtenerDataset and use its first table, while the
            // breakdowns call ConsultaSql directly for a DataTable.
            DataSet datos = FirebirdService.ObtenerDataset(sqlDatos, _context.Contexto.Database.Connection.ConnectionString);
            var dt = datos.Tables[0];

            // ano - desde counts the years from desde up to the current year. It goes to
            // ObtenerComparativa with the table and is 3 in the example above.
            resultados = ObtenerComparativa(dt, ano - desde);


            return resultados;
        }
/************************************** TALLAS ************************************/
        public List<DesgloseBI> VentasDesgloseTallas(int periodo, int intervalo, string desde, string fechaFin)
        {
            // Same two-window flow as the brand breakdown, but grouped by the line's size entry
            // (LAC_IDLTALLAJE).
            List<DesgloseBI> resultados;

            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            // The join to LTALLAJE is inner, so lines with no matching size entry are left out
            // rather than collected under 'VACIO'. There is also no ARTICULO join, because size
            // comes from the line itself.
            string sql = "SELECT " +

                "SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE," +

                "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ," +
                "LTA.LTA_ID AS ID, " +
                "LTA.LTA_NOMBRE AS NOMBRE " +

                "FROM FACTURACL FCL " +
                "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                "JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE " +

                "WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) " +
                "GROUP BY LTA.LTA_ID, LTA.LTA_NOMBRE " +               
                "HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                    "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR " +
                    "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) " +
                "ORDER BY IMPORTE DESC";

            // Uses the same end-first reading of the date pairs as the other breakdowns, so any
            // change to the order from CalcularFechas affects all of them at once.
            string sqlActual = string.Format(sql, fechas[1], fechas[0]);
            DataTable datosActuales = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            string sqlAnterior = string.Format(sql, fechas[3], fechas[2]);
            DataTable datosAnteriores = FirebirdService.ConsultaSql(sqlAnterior, _context.Contexto.Database.Connection.ConnectionString);

            resultados = CalcularDesglose(datosActuales, datosAnteriores);

            return resultados;
        }

        /// <summary>
        /// Yearly size comparison with the same year window and span argument as brands. No
        /// NULL-to-0 mapping is done, because the inner join already removes lines with no size.
        /// </summary>
        public List<VentasAnoBI> VentasComparativaTallas(int desde)
        {
            List<VentasAnoBI> resultados;

            int ano = DateTime.Now.Year;

            string sql = "SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE " +
                    "FROM (" +
                        "SELECT LTA.LTA_ID AS ID, " +
                        "LTA.LTA_NOMBRE AS NOMBRE," +
                        "EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, " +
                        "CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                        "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, " +
                        "(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE FROM FACTURACL FCL " +
                        "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                        "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                        "JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE " +
                        "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)" +
                    ") " +
                    "GROUP BY ID, NOMBRE, ANO " +
                    "ORDER BY ANO DESC,IMPORTE DESC";

            string sqlDatos = string.Format(sql, desde, ano - 1);
            DataSet datos = FirebirdService.ObtenerDataset(sqlDatos, _context.Contexto.Database.Connection.ConnectionString);
            var dt = datos.Tables[0];

            resultados = ObtenerComparativa(dt, ano - desde);


            return resultados;
        }

        /************************************** COLORES ************************************/

        public List<DesgloseBI> VentasDesgloseColores(int periodo, int intervalo, string desde, string fechaFin)
        {
            // Colour breakdown over the two windows, grouped by the line's own colour
            // (LAC_IDCOLOR).
            List<DesgloseBI> resultados;

            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            // The inner join to COLORES leaves out lines whose colour ID has no row there.
            // Grouping by both COL_ID and COL_NOMBRE gives one row per colour record.
            string sql = "SELECT " +

                "SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE," +

                "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ," +
                "COL.COL_ID AS ID, " +
                "COL.COL_NOMBRE AS NOMBRE " +

                "FROM FACTURACL FCL " +
                "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                "JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR " +

                "WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) " +
                "GROUP BY COL.COL_ID, COL.COL_NOMBRE " +
                "HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                    "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR " +
                    "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) " +
                "ORDER BY IMPORTE DESC";

            string sqlActual = string.Format(sql, fechas[1], fechas[0]);
            DataTable datosActuales = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            string sqlAnterior = string.Format(sql, fechas[3], fechas[2]);
            DataTable datosAnteriores = FirebirdService.ConsultaSql(sqlAnterior, _context.Contexto.Database.Connection.ConnectionString);

            resultados = CalcularDesglose(datosActuales, datosAnteriores);

            return resultados;
        }

        /// <summary>
        /// Yearly colour comparison with the same window from desde to last year and the same span
        /// passed on.
        /// </summary>
        public List<VentasAnoBI> VentasComparativaColores(int desde)
        {
            List<VentasAnoBI> resultados;

            int ano = DateTime.Now.Year;

            string sql = "SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE " +
                    "FROM (" +
                        "SELECT COL.COL_ID AS ID, " +
                        "COL.COL_NOMBRE AS NOMBRE," +
                        "EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, " +
                        "CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                        "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, " +
                        "(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE FROM FACTURACL FCL " +
                        "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                        "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                        "JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR " +
                        "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)" +
                    ") " +
                    "GROUP BY ID, NOMBRE, ANO " +
                    "ORDER BY ANO DESC,IMPORTE DESC";

            string sqlDatos = string.Format(sql, desde, ano - 1);
            DataSet datos = FirebirdService.ObtenerDataset(sqlDatos, _context.Contexto.Database.Connection.ConnectionString);
            var dt = datos.Tables[0];

            resultados = ObtenerComparativa(dt, ano - desde);


            return resultados;
        }

        /************************************** CLIENTES ************************************/
        public List<DesgloseBI> VentasDesgloseClientes(int periodo, int intervalo, string desde, string fechaFin)
        {
            // Customer breakdown over the two windows. The customer comes from the invoice, so
            // every line of an invoice counts for that invoice's customer.
            List<DesgloseBI> resultados;

            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            // CLIENTE is joined on both the customer ID and its local. The grouping, however, uses
            // only CLI_ID and CLI_NOMBRE, so customers from different locals with the same ID and
            // name fall into one row.
            string sql = "SELECT " +

                "SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE," +

                "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ," +
                "CLI.CLI_ID AS ID, " +
                "CLI.CLI_NOMBRE AS NOMBRE " +

                "FROM FACTURACL FCL " +
                "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                "JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE " +

                "WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) " +
                "GROUP BY CLI.CLI_ID, CLI.CLI_NOMBRE " +
                "HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                    "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR " +
                    "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) " +
                "ORDER BY IMPORTE DESC";

            string sqlActual = string.Format(sql, fechas[1], fechas[0]);
            DataTable datosActuales = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            string sqlAnterior = string.Format(sql, fechas[3], fechas[2]);
            DataTable datosAnteriores = FirebirdService.ConsultaSql(sqlAnterior, _context.Contexto.Database.Connection.ConnectionString);

            resultados = CalcularDesglose(datosActuales, datosAnteriores);

            return resultados;
        }

        /// <summary>
        /// Yearly customer comparison with the same year window and span argument as the other
        /// comparisons.
        /// </summary>
        public List<VentasAnoBI> VentasComparativaClientes(int desde)
        {
            List<VentasAnoBI> resultados;

            int ano = DateTime.Now.Year;

            string sql = "SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE " +
                    "FROM (" +
                        "SELECT CLI.CLI_ID AS ID, " +
                        "CLI.CLI_NOMBRE AS NOMBRE," +
                        "EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, " +
                        "CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                        "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE, " +
                        "(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE FROM FACTURACL FCL " +
                        "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                        "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                        "JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE " +
                        "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)" +
                    ") " +
                    "GROUP BY ID, NOMBRE, ANO " +
                    "ORDER BY ANO DESC,IMPORTE DESC";

            string sqlDatos = string.Format(sql, desde, ano - 1);
            DataSet datos = FirebirdService.ObtenerDataset(sqlDatos, _context.Contexto.Database.Connection.ConnectionString);
            var dt = datos.Tables[0];

            resultados = ObtenerComparativa(dt, ano - desde);


            return resultados;
        }

/************************** VENTAS PORCLIENTE ******************/
        public List<VentasClientePorSeccion> VentasClientesSecciones(int periodo, int intervalo, string desde, string fechaFin)
        {
            // Builds one entry per customer, each holding a slot for every section, from the
            // current window only. fechas[2] and fechas[3] are computed but not queried here.
            List<VentasClientePorSeccion> ventas = new List<VentasClientePorSeccion>();

            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            // Sums net amount and cost for each customer and section pair, with the section taken
            // from the line's article. Rows are ordered by customer name, and HAVING drops pairs
            // where both sums are zero.
            string sql = "SELECT CLI.CLI_ID, " +
                    "CLI.CLI_NOMBRE AS NOMBRE, " +
                    "SEC.SEC_ID, " +
                    "SEC.SEC_NOMBRE, " +
                    "SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                    "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE, " +
                    "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE " +

                    "FROM FACTURACL FCL " +
                    "JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL " +
                    "JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL " +
                    " JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE " +

                    "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO " +
                    "JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION " +

                    "WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) " +
                    "GROUP BY CLI.CLI_ID, CLI.CLI_NOMBRE, SEC.SEC_ID, SEC.SEC_NOMBRE HAVING " +
                    "(SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - " +
                    "((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR " +
                    "SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) " +
                "ORDER BY CLI.CLI_NOMBRE";

            string sqlActual = string.Format(sql, fechas[1], fechas[0]);
            DataSet datos = FirebirdService.ObtenerDataset(sqlActual, _context.Contexto.Database.Connection.ConnectionString);
            var dt = datos.Tables[0];

            // All sections are read up front so that each new customer gets a VentaSeccion for
            // every section. Sections the customer did not buy from are not touched by the loop
            // below.
            DataSet secciones = FirebirdService.ObtenerDataset("SELECT SEC_ID AS ID, SEC_NOMBRE AS NOMBRE FROM SECCION", _context.Contexto.Database.Connection.ConnectionString);
            var dtsecciones = secciones.Tables[0];

            foreach (DataRow dr in dt.Rows)
            {
                int idCli = int.Parse(dr["CLI_ID"].ToString());
                // The lookup searches the list by CLI_ID only, so rows for one customer need not
                // be next to each other. The name kept is the one from the first row seen for that
                // ID.
                VentasClientePorSeccion vcs = ventas.FirstOrDefault(x => x.Id == idCli);

                if (vcs == null)
                {
                    vcs = new VentasClientePorSeccion();
                    List<VentaSeccion> lvs = new List<VentaSeccion>();

                    foreach (DataRow drSec in dtsecciones.Rows)
                    {
                        VentaSeccion vs = new VentaSeccion();
                        vs.Id = int.Parse(drSec["ID"].ToString());
                        vs.Seccion = drSec["NOMBRE"].ToString();
                        lvs.Add(vs);

                    }

                    vcs.Id = int.Parse(dr["CLI_ID"].ToString());
                    vcs.Cliente = dr["NOMBRE"].ToString();
                    vcs.Secciones = lvs;
                    ventas.Add(vcs);
                }

                int idSec = int.Parse(dr["SEC_ID"].ToString());
                // A SEC_ID not found among the loaded sections gives null and the row is skipped.
                // In that case neither the section nor the customer total changes.
                VentaSeccion vseccion = vcs.Secciones.FirstOrDefault(x => x.Id == idSec);

                if (vseccion != null)
                {
                    // Venta is assigned, not added, so it holds this row's amount. TotalVentas
                    // keeps adding across all of the customer's rows.
                    vseccion.Venta = Convert.ToDecimal(dr["IMPORTE"]);
                    vcs.TotalVentas += vseccion.Venta;

                    // Beneficio is the amount minus the cost, rounded to two decimals. This
                    // rounded value is what the margin below is based on.
                    decimal coste = decimal.Parse(dr["COSTE"].ToString());
                    vseccion.Beneficio = vseccion.Venta - coste;
                    vseccion.Beneficio = decimal.Round(vseccion.Beneficio,2);

                    //Si hay coste calculamos margen
                    if (coste > 0)
                    {
                        // Margen is profit as a percentage of cost and is skipped when cost is
                        // zero or negative, which avoids dividing by zero. For Venta 150 and cost
                        // 100, Beneficio is 50 and Margen is 50.
                        vseccion.Margen = (vseccion.Beneficio / coste) * 100;
                        vseccion.Margen = decimal.Round(vseccion.Margen,2);
                    }             

                }

            }

            // Customers are returned in the order first met, which follows the query's ordering by
            // customer name.
            return ventas;
        }
    }
}
