/*
 * Builds sales reports by employee, agent, province, zone, activity and group, each as a SQL query
 * over FACTURACL, ALBARANCL and LALBARANCL joined on their ID and IDLOCAL key pairs. Each
 * dimension has two entry points. A Desglose method runs one query template twice, for the current
 * and the comparison ranges returned by CalcularFechas, and hands both tables to CalcularDesglose.
 * A Comparativa method totals each year from a start year through the year before the current one
 * and hands the table to ObtenerComparativa. Every query takes its connection string from the
 * shared _context, and the methods keep no other state between calls.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio;
using System;
using System.Data;
using VeltaVik.GarlaTo.Servicios.DTOs.BI;

namespace VeltaVik.GarlaTo.Servicios
{
    public partial class BIService : IBIService
    {
        #region IBIService Miembros

        /// <summary>
        /// Comparativa de datos entre la 'x' cantidad de ejercicios
        /// </summary>
        /// <param name="desde">Inicio del periodo</param>
        /// <returns>Lista de comparativa</returns>
        public List<VentasAnoBI> VentasComparativaEmpleados(int desde)
        {
            List<VentasAnoBI> comparativa;

            // The year comes from the local clock. Only anoActual - 1 is used as the upper bound,
            // so the current, still-running year never appears in this report.
            int anoActual = DateTime.Now.Year;

            // The inner select yields one row per LALBARANCL line with the year of FCL_FECHA.
            // IMPORTE takes LAC_IMPORTE, removes ACL_TASADTO percent and then FCL_TASADTO percent
            // of what remains. For example, 200 with 10 and 5 gives 200 - 20 = 180, then 180 - 9 =
            // 171. COSTE is LAC_UPC times LAC_CANTIDAD. Here EMPLEADO is joined through
            // LAC_IDVENDEDOR, a column on the line itself, not through CLIENTE. The outer select
            // sums per ID, NOMBRE and year, newest year first and the highest IMPORTE first within
            // a year.
            string sqlQuery = @"SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM 
                                        (SELECT EMP.EMP_ID AS ID, EMP.EMP_SH AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, 
                                            CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE,
                                            (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE
                                        FROM FACTURACL FCL 
                                                JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN EMPLEADO EMP ON EMP_ID = LAC_IDVENDEDOR
                                        WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) 
                                    GROUP BY ID, NOMBRE, ANO 
                                    ORDER BY ANO DESC,IMPORTE DESC";

            // {0} becomes the start year, read as '01/01/desde'. {1} becomes the previous year,
            // closed at '12/31/... 23:59:59' so that invoices on its last day are included. Any
            // literal brace added to the SQL would have to be doubled for string.Format to accept
            // it.
            sqlQuery = string.Format(sqlQuery, desde, anoActual - 1);

            // ObtenerDataset returns a DataSet. Only its first table is read, so the query must
            // remain a single select.
            DataSet ds = FirebirdService.ObtenerDataset(sqlQuery, _context.Contexto.Database.Connection.ConnectionString);
            DataTable dt = ds.Tables[0];

            // The second argument is the number of years between the start year and now. If desde
            // is three years before the current year, it is 3, and the rows cover those three full
            // years ending with the previous one.
            comparativa = ObtenerComparativa(dt, anoActual - desde);

            return comparativa;
        }

        /// <summary>
        /// Desglose de ventas para los agentes de un periodo
        /// </summary>
        /// <param name="periodo">Tipo de periodo</param>
        /// <param name="intervalo">intervalo</param>
        /// <param name="desde">Fecha del periodo actual</param>
        /// <param name="fechaFin">Fecha del fin del periodo temporal</param>
        /// <returns>Desglose</returns>
        public List<DesgloseBI> VentasDesgloseAgentes(int periodo, int intervalo, string desde, string fechaFin)
        {
            List<DesgloseBI> listaDesglose;
            // The list must hold at least four entries. Entries 1 and 0 bound the current range
            // and entries 3 and 2 bound the comparison range, in that order, because the template
            // reads BETWEEN '{0}' AND '{1}'. The query built below attributes sales to EMPLEADO
            // through the invoice's client (CLI_IDAGENTE), not through the line's seller. It uses
            // the same IMPORTE and COSTE formulas as the yearly query. HAVING drops any agent
            // whose summed IMPORTE and COSTE are both zero.
            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            //Agentes------------                
            string sqlQuery = @"SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))
                                         - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE,
                                         SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ,EMP.EMP_ID AS ID, EMP.EMP_SH AS NOMBRE
                                     FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                        JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                        JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE
                                                        JOIN EMPLEADO EMP ON EMP_ID = CLI.CLI_IDAGENTE  
                                     WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) 
                                     GROUP BY EMP.EMP_ID, EMP.EMP_SH HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                         - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) 
                                     ORDER BY IMPORTE DESC";

            // The template is left unformatted so that the same text serves both ranges. Any
            // change to the joins or the formulas then applies equally to the current and the
            // comparison figures.
            string sqlActual = string.Format(sqlQuery, fechas[1], fechas[0]);
            // ConsultaSql returns a DataTable directly, unlike ObtenerDataset in the yearly
            // reports.
            DataTable dt = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            // This second query runs on its own, after the first. The two tables can list
            // different IDs, since a group that had no nonzero totals in one range is absent from
            // that table.
            string sqlComparativa = string.Format(sqlQuery, fechas[3], fechas[2]);
            DataTable dtComparativa = FirebirdService.ConsultaSql(sqlComparativa, _context.Contexto.Database.Connection.ConnectionString);

            // Both tables share the columns IMPORTE, COSTE, ID and NOMBRE. The order of the
            // arguments, current before comparison, must stay as CalcularDesglose expects.
            listaDesglose = CalcularDesglose(dt, dtComparativa);
            return listaDesglose;
        }

        /// <summary>
        /// Comparativa de datos entre la 'x' cantidad de ejercicios
        /// </summary>
        /// <param name="desde">Inicio del periodo</param>
        /// <returns>Lista de comparativa</returns>
        public List<VentasAnoBI> VentasComparativaAgentes(int desde)
        {
            List<VentasAnoBI> comparativa;

            // As in the employee comparison, the range ends with the previous year.
            int anoActual = DateTime.Now.Year;

            // This matches the employee yearly query except for the attribution. The invoice's
            // client is found by CLI_ID and CLI_IDLOCAL, and the EMPLEADO row comes from
            // CLI_IDAGENTE. Invoices whose client has no matching agent drop out, because both
            // joins are inner.
            string sqlQuery = @"SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM 
                                        (SELECT EMP.EMP_ID AS ID, EMP.EMP_SH AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, 
                                            CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE,
                                            (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE
                                        FROM FACTURACL FCL 
                                                JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
                                                JOIN EMPLEADO EMP ON EMP_ID = CLI.CLI_IDAGENTE  
                                        WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) 
                                    GROUP BY ID, NOMBRE, ANO 
                                    ORDER BY ANO DESC,IMPORTE DESC";

            // The start year fills both the first placeholder and the '01/01/' prefix. The
            // previous year closes the range at 23:59:59 on its last day.
            sqlQuery = string.Format(sqlQuery, desde, anoActual - 1);

            // Only the first table of the returned DataSet is used.
            DataSet ds = FirebirdService.ObtenerDataset(sqlQuery, _context.Contexto.Database.Connection.ConnectionString);
            DataTable dt = ds.Tables[0];

            // anoActual - desde is the number of full years covered by the range, the same count
            // the other comparison methods pass.
            comparativa = ObtenerComparativa(dt, anoActual - desde);

            return comparativa;
        }

        /// <summary>
        /// Desglose de ventas para las provincias de un periodo
        /// </summary>
        /// <param name="periodo">Tipo de periodo</param>
        /// <param name="intervalo">intervalo</param>
        /// <param name="desde">Fecha del periodo actual</param>
        /// <param name="fechaFin">Fecha del fin del periodo temporal</param>
        /// <returns>Desglose</returns>
        public List<DesgloseBI> VentasDesgloseProvincias(int periodo, int intervalo, string desde, string fechaFin)
        {
            List<DesgloseBI> listaDesglose;
            // The same four-entry contract holds, with entries 1 and 0 for the current range and 3
            // and 2 for the comparison range. The province comes from the invoice's shipping
            // address: DIRECCION is matched on FCL_IDDIRECCIONENVIO and on the invoice client's ID
            // and IDLOCAL, restricted to DIR_TIPOPROPIETARIO 0. PROVINCIA is an inner join, so
            // invoices whose address has no matching province are left out of the totals.
            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            //Provincias------------                
            string sqlQuery = @"SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE,
                                        SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ,PRV.PRV_ID AS ID, PRV.PRV_NOMBRE AS NOMBRE
                                   FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                    JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                    JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
                                                    JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO 
                                                        AND DIR_IDPROPIETARIO = FCL_IDCLIENTE AND DIR_IDLOCALPROPIETARIO = FCL_IDLOCALCLIENTE
				                                    JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA
                                   WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) 
                                   GROUP BY PRV.PRV_ID, PRV.PRV_NOMBRE HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) 
                                   ORDER BY IMPORTE DESC";

            // This is the current range, filled from entries 1 and 0.
            string sqlActual = string.Format(sqlQuery, fechas[1], fechas[0]);
            DataTable dt = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            // This is the comparison range, filled from entries 3 and 2, using the same template.
            string sqlComparativa = string.Format(sqlQuery, fechas[3], fechas[2]);
            DataTable dtComparativa = FirebirdService.ConsultaSql(sqlComparativa, _context.Contexto.Database.Connection.ConnectionString);

            // Both tables carry PRV_ID as ID and PRV_NOMBRE as NOMBRE.
            listaDesglose = CalcularDesglose(dt, dtComparativa);
            return listaDesglose;
        }

        /// <summary>
        /// Comparativa de datos entre la 'x' cantidad de ejercicios
        /// </summary>
        /// <param name="desde">Inicio del periodo</param>
        /// <returns>Lista de comparativa</returns>
        public List<VentasAnoBI> VentasComparativaProvincias(int desde)
        {
            List<VentasAnoBI> comparativa;

            // The current year is excluded, as in the other comparisons.
            int anoActual = DateTime.Now.Year;

            // The joins and formulas are those of the province breakdown, so yearly and period
            // figures agree for the same dates. The joins to CLIENTE and PROVINCIA are inner, so a
            // line reaches the sums only if its invoice has a client, a shipping address of
            // DIR_TIPOPROPIETARIO 0 and a known province.
            string sqlQuery = @"SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM 
                                        (SELECT PRV.PRV_ID AS ID, PRV.PRV_NOMBRE AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, 
                                            CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE,
                                            (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE
                                        FROM FACTURACL FCL 
                                                JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
                                                JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO 
                                                    AND DIR_IDPROPIETARIO = FCL_IDCLIENTE AND DIR_IDLOCALPROPIETARIO = FCL_IDLOCALCLIENTE
				                                JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA
                                        WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) 
                                    GROUP BY ID, NOMBRE, ANO 
                                    ORDER BY ANO DESC,IMPORTE DESC";

            // This is formatted in place, because the template is needed only once.
            sqlQuery = string.Format(sqlQuery, desde, anoActual - 1);

            DataSet ds = FirebirdService.ObtenerDataset(sqlQuery, _context.Contexto.Database.Connection.ConnectionString);
            DataTable dt = ds.Tables[0];

            // The table is ordered by year descending, then by IMPORTE descending.
            comparativa = ObtenerComparativa(dt, anoActual - desde);

            return comparativa;
        }

        /// <summary>
        /// Desglose de ventas para las zonas de un periodo
        /// </summary>
        /// <param name="periodo">Tipo de periodo</param>
        /// <param name="intervalo">intervalo</param>
        /// <param name="desde">Fecha del periodo actual</param>
        /// <param name="fechaFin">Fecha del fin del periodo temporal</param>
        /// <returns>Desglose</returns>
        public List<DesgloseBI> VentasDesgloseZonas(int periodo, int intervalo, string desde, string fechaFin)
        {
            List<DesgloseBI> listaDesglose;
            // The zone breakdown joins DIRECCION directly from the invoice without going through
            // CLIENTE. ZONA is a LEFT JOIN, so addresses without a zone still count. They form one
            // group whose NOMBRE is 'VACIO' and whose ID stays null in this query, unlike the
            // yearly zone query, which maps it to 0. HAVING removes zones whose summed IMPORTE and
            // COSTE are both zero.
            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            //Zonas------------                
            string sqlQuery = @"SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE,
                                    SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ,ZON.ZON_ID AS ID, CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END AS NOMBRE
                                FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                    JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                    JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO 
                                                        AND DIR_IDPROPIETARIO = FCL_IDCLIENTE AND DIR_IDLOCALPROPIETARIO = FCL_IDLOCALCLIENTE
				                                    LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA)                                                  
                                   WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) 
                                 GROUP BY ZON.ZON_ID, ZON.ZON_NOMBRE HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) 
                                 ORDER BY IMPORTE DESC";

            // Entries 1 and 0 of fechas bound the current range.
            string sqlActual = string.Format(sqlQuery, fechas[1], fechas[0]);
            DataTable dt = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            // Entries 3 and 2 bound the comparison range, run with the same zone template.
            string sqlComparativa = string.Format(sqlQuery, fechas[3], fechas[2]);
            DataTable dtComparativa = FirebirdService.ConsultaSql(sqlComparativa, _context.Contexto.Database.Connection.ConnectionString);

            // A group with no zone may reach CalcularDesglose with a null ID.
            listaDesglose = CalcularDesglose(dt, dtComparativa);
            return listaDesglose;
        }

        /// <summary>
        /// Comparativa de datos entre la 'x' cantidad de ejercicios
        /// </summary>
        /// <param name="desde">Inicio del periodo</param>
        /// <returns>Lista de comparativa</returns>
        public List<VentasAnoBI> VentasComparativaZonas(int desde)
        {
            List<VentasAnoBI> comparativa;

            // The range again stops at the previous year.
            int anoActual = DateTime.Now.Year;
            // The inner select replaces a missing zone with ID 0 and NOMBRE 'VACIO' before the
            // outer GROUP BY. This makes all lines without a zone add up into a single row per
            // year. Since 'VACIO' is only a display name, a real zone with that name and a
            // different ID would still form its own row.
            string sqlQuery = @"SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM 
                                (SELECT CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END AS ID,CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, 
                                            CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE,
                                            (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE
                                        FROM FACTURACL FCL 
                                                JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO 
                                                    AND DIR_IDPROPIETARIO = FCL_IDCLIENTE AND DIR_IDLOCALPROPIETARIO = FCL_IDLOCALCLIENTE
				                                LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA)
                                        WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) 
                                    GROUP BY ID, NOMBRE, ANO 
                                    ORDER BY ANO DESC,IMPORTE DESC";

            // The placeholders are the start year and the previous year, applied to the '01/01/'
            // and '12/31/ 23:59:59' bounds.
            sqlQuery = string.Format(sqlQuery, desde, anoActual - 1);

            DataSet ds = FirebirdService.ObtenerDataset(sqlQuery, _context.Contexto.Database.Connection.ConnectionString);
            DataTable dt = ds.Tables[0];

            // The count passed is the number of years from desde to the current year.
            comparativa = ObtenerComparativa(dt, anoActual - desde);

            return comparativa;
        }

        /// <summary>
        /// Desglose de ventas para las actividades de un periodo
        /// </summary>
        /// <param name="periodo">Tipo de periodo</param>
        /// <param name="intervalo">intervalo</param>
        /// <param name="desde">Fecha del periodo actual</param>
        /// <param name="fechaFin">Fecha del fin del periodo temporal</param>
        /// <returns>Desglose</returns>
        public List<DesgloseBI> VentasDesgloseActividades(int periodo, int intervalo, string desde, string fechaFin)
        {
            List<DesgloseBI> listaDesglose;
            // Activity is read from the invoice's client through CLI_IDACTIVIDAD, with a LEFT
            // JOIN. Clients with no matching ACTIVIDAD row form one group named 'VACIO' whose ID
            // is null here. The four fechas entries are used as in the other breakdowns.
            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            //Actividades------------                
            string sqlQuery = @"SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE,
                                        SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ,ACT.ACT_ID AS ID, CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END AS NOMBRE
                                   FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                    JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                    JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
				                                    LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) 
                                   WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) 
                                   GROUP BY ACT.ACT_ID, ACT.ACT_NOMBRE HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) 
                                   ORDER BY IMPORTE DESC";

            // The current range takes entries 1 and 0, in that order.
            string sqlActual = string.Format(sqlQuery, fechas[1], fechas[0]);
            DataTable dt = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            // The comparison range takes entries 3 and 2.
            string sqlComparativa = string.Format(sqlQuery, fechas[3], fechas[2]);
            DataTable dtComparativa = FirebirdService.ConsultaSql(sqlComparativa, _context.Contexto.Database.Connection.ConnectionString);

            listaDesglose = CalcularDesglose(dt, dtComparativa);
            return listaDesglose;
        }

        /// <summary>
        /// Comparativa de datos entre la 'x' cantidad de ejercicios
        /// </summary>
        /// <param name="desde">Inicio del periodo</param>
        /// <returns>Lista de comparativa</returns>
        public List<VentasAnoBI> VentasComparativaActividades(int desde)
        {
            List<VentasAnoBI> comparativa;
            // The range stops at the previous year, so the current year is not reported.
            int anoActual = DateTime.Now.Year;
            // Here a missing activity is mapped to ID 0 and NOMBRE 'VACIO' inside the subquery, so
            // the outer sum merges those lines into one row per year. The net IMPORTE and COSTE
            // formulas are the same ones used by every other query in this class.
            string sqlQuery = @"SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM 
                                        (SELECT CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END AS ID,CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, 
                                            CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE,
                                            (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE
                                        FROM FACTURACL FCL 
                                                JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
				                                LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) 
                                        WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) 
                                    GROUP BY ID, NOMBRE, ANO 
                                    ORDER BY ANO DESC,IMPORTE DESC";

            // The start year and the previous year fill {0} and {1}.
            sqlQuery = string.Format(sqlQuery, desde, anoActual - 1);

            DataSet ds = FirebirdService.ObtenerDataset(sqlQuery, _context.Contexto.Database.Connection.ConnectionString);
            DataTable dt = ds.Tables[0];

            // The table goes to ObtenerComparativa together with the number of years covered.
            comparativa = ObtenerComparativa(dt, anoActual - desde);

            return comparativa;
        }

        /// <summary>
        /// Desglose de ventas para los grupos de un periodo
        /// </summary>
        /// <param name="periodo">Tipo de periodo</param>
        /// <param name="intervalo">intervalo</param>
        /// <param name="desde">Fecha del periodo actual</param>
        /// <param name="fechaFin">Fecha del fin del periodo temporal</param>
        /// <returns>Desglose</returns>
        public List<DesgloseBI> VentasDesgloseGrupos(int periodo, int intervalo, string desde, string fechaFin)
        {
            List<DesgloseBI> listaDesglose;
            // Group is taken from the client's CLI_IDGRUPO with a LEFT JOIN. Clients without a
            // matching GRUPO row are totalled together under 'VACIO', and their ID is left null.
            // As elsewhere, fechas needs at least four entries.
            List<string> fechas = CalcularFechas(periodo, intervalo, desde, fechaFin);

            //Grupos------------                
            string sqlQuery = @"SELECT SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) AS IMPORTE,
                                        SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE ,GRP.GRP_ID AS ID, CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END AS NOMBRE
                                   FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
				                                LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO 
                                   WHERE FCL.FCL_FECHA BETWEEN CAST('{0}' AS timestamp) AND CAST('{1}' AS timestamp) 
                                   GROUP BY GRP.GRP_ID, GRP.GRP_NOMBRE HAVING (SUM(CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) 
                                        - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION)) <> 0 OR SUM(LAC.LAC_UPC * LAC.LAC_CANTIDAD) <> 0) 
                                   ORDER BY IMPORTE DESC";

            // The current range uses entries 1 and 0 of fechas.
            string sqlActual = string.Format(sqlQuery, fechas[1], fechas[0]);
            DataTable dt = FirebirdService.ConsultaSql(sqlActual, _context.Contexto.Database.Connection.ConnectionString);

            // The comparison range uses entries 3 and 2, with the same group template.
            string sqlComparativa = string.Format(sqlQuery, fechas[3], fechas[2]);
            DataTable dtComparativa = FirebirdService.ConsultaSql(sqlComparativa, _context.Contexto.Database.Connection.ConnectionString);

            // Both tables have the same column set as the other breakdowns, so CalcularDesglose
            // handles every dimension alike.
            listaDesglose = CalcularDesglose(dt, dtComparativa);
            return listaDesglose;
        }

        /// <summary>
        /// Comparativa de datos entre la 'x' cantidad de ejercicios
        /// </summary>
        /// <param name="desde">Inicio del periodo</param>
        /// <returns>Lista de comparativa</returns>
        public List<VentasAnoBI> VentasComparativaGrupos(int desde)
        {
            List<VentasAnoBI> comparativa;

            // The year is read from the local clock, and only complete years up to the previous
            // one are queried.
            int anoActual = DateTime.Now.Year;
            // This follows the activity comparison, with GRUPO in place of ACTIVIDAD. A missing
            // group becomes ID 0 with NOMBRE 'VACIO', so its lines collapse into one row per year.
            // Ordering by ANO DESC and then IMPORTE DESC places the newest year first.
            string sqlQuery = @"SELECT ID, ANO, NOMBRE, SUM(IMPORTE) AS IMPORTE, SUM(COSTE) AS COSTE FROM 
                                        (SELECT CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END AS ID, CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END AS NOMBRE,EXTRACT(YEAR FROM FCL.FCL_FECHA) AS ANO, 
                                            CAST((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100))) - ((LAC.LAC_IMPORTE - (LAC.LAC_IMPORTE*(ACL.ACL_TASADTO/100)))) * (FCL.FCL_TASADTO/100) AS DOUBLE PRECISION) AS IMPORTE,
                                            (LAC.LAC_UPC * LAC.LAC_CANTIDAD) AS COSTE
                                        FROM FACTURACL FCL 
                                                JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL 
                                                JOIN LALBARANCL LAC ON  ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                                                JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE 
				                                LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO 
                                        WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{0}' AS timestamp) AND CAST('12/31/{1} 23:59:59' AS timestamp)) 
                                    GROUP BY ID, NOMBRE, ANO 
                                    ORDER BY ANO DESC,IMPORTE DESC";

            // {0} receives desde and {1} receives anoActual - 1.
            sqlQuery = string.Format(sqlQuery, desde, anoActual - 1);

            DataSet ds = FirebirdService.ObtenerDataset(sqlQuery, _context.Contexto.Database.Connection.ConnectionString);
            DataTable dt = ds.Tables[0];

            // The difference anoActual - desde is passed as the number of years, matching the
            // other comparison methods.
            comparativa = ObtenerComparativa(dt, anoActual - desde);

            return comparativa;
        }

        #endregion
    }
}
