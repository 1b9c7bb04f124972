/*
 * Builds one Firebird query that totals invoiced delivery-note lines per year for a second
 * breakdown (subdesglose), counting only lines that match the rows in seleccion.Filas under a
 * first breakdown (desglose), and then runs it. The selection rows become an IN list. desglose
 * picks the text that applies that filter, usually a JOIN whose ON holds the IN test, sometimes a
 * WHERE condition. subdesglose picks the grouped ID and name expressions and the FROM chain. The
 * query text is formatted twice: the chosen case fills {0} and {1} of SqlSelectCmp, and the year
 * bounds later fill {2} and {3}. The first DataTable and the number of years go to
 * ObtenerComparativa, whose list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Servicios.DTOs.BI;
using VeltaVik.GarlaTo.Servicios.Helpers;
using System.Data;

namespace VeltaVik.GarlaTo.Servicios
{
    public partial class BIService:IBIService
    {
        /// <summary>
        /// Returns ObtenerComparativa's list built from one row per subdesglose value and year, for
        /// the years from desde up to the year before the current one. Only lines that pass the
        /// desglose filter built from seleccion count. desglose and subdesglose are compared after
        /// ToUpper, so a null value for either throws NullReferenceException before any SQL is
        /// built. seleccion.Filas must hold at least one row, or the trimming of the id list throws
        /// first. The query runs on the connection string of _context's database connection.
        /// </summary>
        public List<VentasAnoBI> SubdesgloseComparativaVentas(ListaSeleccion seleccion, int periodo, int intervalo, int desde, string desglose, string subdesglose)
        {
            List<VentasAnoBI> ventasTemporada;

            // Starts as the shared outer SELECT. Each subcase calls string.Format on it with
            // exactly two arguments: first an id column or constant, then a name column or
            // expression. The template may therefore hold no index above {1}, because
            // string.Format throws FormatException for an index with no argument. The text that
            // carries {2} and {3} is appended only after that first Format call, so those two
            // survive until the final one.
            string sql = SqlSelectCmp;
            // Holds the desglose filter as text. Most cases make it a JOIN whose ON also tests the
            // IN list, so inner-join semantics drop every line whose value is not selected. The
            // SERIE case makes it an AND condition instead. Each desglose case sets it before its
            // inner switch, and a few subcases under CLIENTE overwrite it with a bare join.
            string clausulaWhere;
            // A shorter form of the filter for subcases whose own FROM chain already joins a table
            // that clausulaWhere would join again under the same alias. It is set by SECCION,
            // AGENTE, PROVINCIA, ZONA, ACTIVIDAD, GRUPO, MARCA and CLIENTE. Under CLIENTE it is a
            // WHERE condition rather than a join. Other desgloses never read it, so the initial
            // empty string only matters for code paths that do not set it.
            string clausulaFromWhere = "";
            // Built only by ZONA, ACTIVIDAD, GRUPO and MARCA, the desgloses whose table is LEFT
            // joined. It has the form "AND COALESCE(x, 0) IN (...)" and is placed after
            // SqlWhereCmp, because these filters must act on the joined row rather than inside the
            // join.
            string clausulaCondicion;

            // The quoted, comma-separated list that the IN tests of most desglose cases share.
            // ZONA, ACTIVIDAD, GRUPO and MARCA ignore it and join the bare Ids themselves. In this
            // list a row with Id 0 would turn into its title text, for example 'VACIO', instead of
            // the 0 their COALESCE expects.
            string idSelecciones = "";
            string sqlTemporada;
            int anoActual;

            // Turns each selection row into one quoted SQL literal followed by a comma. The rows
            // are read in list order and duplicates are kept, which IN tolerates. Example: rows
            // with Id 12, with Id 0 and Titulo B'C, and with Id 0 and a null Titulo give
            // '12','B''C','', at the end of the loop.
            foreach (DesgloseBI seleccionado in seleccion.Filas)
            {
                // A nonzero Id is written as its digits inside quotes. Id 0 switches to the Titulo
                // text with every single quote doubled, so the title stays one SQL string literal.
                // A null Titulo becomes an empty literal ''. Under SERIE these title literals are
                // what FCL.FCL_SERIE is compared with. The SERIE subdesglose here reports ID 0 and
                // the series as its name.
                idSelecciones += string.Format("'{0}',", seleccionado.Id == 0 ? (seleccionado.Titulo ?? "").Replace("'", "''") : seleccionado.Id.ToString());
            }
            // Drops the final comma: the example list above becomes '12','B''C',''. With an empty
            // Filas the string is still empty, and Substring(0, -1) throws
            // ArgumentOutOfRangeException. This runs before the switch, so every desglose,
            // including the ones that build their own Id list, needs at least one row.
            idSelecciones = idSelecciones.Substring(0, idSelecciones.Length - 1);

            // The match is made after ToUpper, so "Seccion" and "SECCION" select the same case. A
            // desglose with no case adds no FROM chain at all. sql then reaches the final Format
            // as the bare SqlSelectCmp, whose {0} and {1} receive the two 0 arguments.
            switch (desglose.ToUpper())
            {
                // Section filter. The text is ready for every subcase, and a second, join-free
                // form covers the one subcase that joins ARTICULO itself.
                case "SECCION":
                    // Joins the line's article, then that article's section, and keeps only
                    // sections in the list. Example with sections 3 and 8: "... JOIN SECCION SEC
                    // ON SEC.SEC_ID = ART.ART_IDSECCION AND SEC.SEC_ID IN ('3','8') ". Because
                    // this text binds ART, the subcases below that need the article, such as
                    // MARCA, write no ARTICULO join of their own.
                    clausulaWhere = string.Concat("JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION AND SEC.SEC_ID IN (", idSelecciones, ") ");
                    // The same section test without the ARTICULO join. It is only for the FAMILIA
                    // chain, which already joins ARTICULO as ART. clausulaWhere there would repeat
                    // the alias ART.
                    clausulaFromWhere = string.Concat("JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION AND SEC.SEC_ID IN (", idSelecciones, ") ");
                    // As in every desglose, this inner switch has no entry for the desglose's own
                    // name. Asking for SECCION within SECCION, or for any unknown subdesglose,
                    // leaves sql as the unformatted SqlSelectCmp, the same outcome as an unknown
                    // desglose.
                    switch (subdesglose.ToUpper())
                    {
                        // FAMILIA exists in this inner switch only. No other desglose offers it.
                        // Its chain reaches FAMILIA through ART.ART_IDFAMILIA, so it takes
                        // clausulaFromWhere, while every sibling here takes clausulaWhere.
                        case "FAMILIA":
                            sql = string.Format(sql, "FAM.FAM_ID", "FAM.FAM_NOMBRE");
                            // The joins go invoice, then delivery note, then delivery-note line,
                            // each on an id together with its local column, so only lines of
                            // delivery notes tied to an invoice are summed. The text ends with
                            // literal {2} and {3} for the first and last year, left for the final
                            // Format. Dates are written month first: '12/31/2023 23:59:59' is the
                            // last second of 31 December 2023. The ')' before GROUP BY closes a
                            // parenthesis that SqlSelectCmp must leave open. The outer query
                            // groups by ID, NOMBRE and ANO and lists the newest year first, and
                            // within a year the largest IMPORTE first. FAMILIA is reached through
                            // the line's article.
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN FAMILIA FAM ON FAM.FAM_ID = ART.ART_IDFAMILIA ",
                                                string.Format("{0} ", clausulaFromWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Company of each line's origin local: LAC_IDLOCALORIGEN leads to LOCAL,
                        // and LOC_IDEMPRESA leads to EMPRESA. Both are inner joins, so a line
                        // whose origin local or company has no row is not counted. The section
                        // filter from clausulaWhere follows these joins, and its ON reads only LAC
                        // and ART, which are bound by then.
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Series has no table of its own, so the ID slot gets the constant 0 and
                        // the name is FCL.FCL_SERIE. Every result row therefore carries ID 0, and
                        // the outer GROUP BY ID, NOMBRE, ANO tells series apart by their text
                        // alone. Only clausulaWhere follows the fixed chain here.
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Groups by the origin local of each line (LAC_IDLOCALORIGEN), not by the
                        // local columns the fixed joins compare (FCL_IDLOCAL, ACL_IDLOCAL).
                        // LOC.LOC_SH supplies the name shown for each local.
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The seller is read from the line (LAC_IDVENDEDOR), not from the invoice.
                        // The join is inner, so a line whose seller id matches no EMPLEADO row is
                        // left out of every total rather than shown under a blank name.
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The agent comes from the invoice's client, not from the line. CLIENTE is
                        // matched on the pair FCL_IDCLIENTE and FCL_IDLOCALCLIENTE, then EMPLEADO
                        // on CLI_IDAGENTE. EMPLEADO takes the alias AGE so it can sit beside the
                        // EMP alias that the seller breakdowns and the EMPLEADO filter use. Both
                        // joins are inner, so invoices whose client has no matching agent drop
                        // out.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Province of the invoice's shipping address (FCL_IDDIRECCIONENVIO).
                        // DIRECCION and PROVINCIA are both inner joined, so invoices whose address
                        // or province has no row are not counted. Every DIRECCION join in this
                        // method carries the same DIR_TIPOPROPIETARIO = 0 test beside the id, and
                        // a new one should keep it identical.
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            // Zone is LEFT joined. The CASE maps a missing zone to ID 0 and name
                            // 'VACIO', so those lines form one group rather than a null key. That
                            // 0 is also the Id a selection row carries when the ZONA filter must
                            // pick these lines.
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            // DIRECCION stays an inner join even though ZONA is LEFT joined. The
                            // 'VACIO' group collects lines whose shipping address exists but
                            // points to no zone row. Invoices whose address row is absent are
                            // still dropped before the CASE is reached.
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The activity belongs to the invoice's client. CLIENTE is an inner join
                        // and ACTIVIDAD a LEFT join. A client without an activity row still
                        // counts, and the CASE maps it to ID 0 and the name 'VACIO', while an
                        // invoice whose client row is absent drops out.
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Same shape as ACTIVIDAD, through CLI_IDGRUPO. The LEFT join keeps
                        // clients without a group, and the CASE folds all of them into one 0 /
                        // 'VACIO' row per year.
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // No ARTICULO join appears in this branch, because clausulaWhere, placed
                        // first, already joins ARTICULO as ART for the section filter. The MARCAS
                        // join must follow clausulaWhere, since its ON reads ART.ART_IDMARCA.
                        // Articles without a brand land in the 0 / 'VACIO' group.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Size comes straight from the line (LAC_IDLTALLAJE) into LTALLAJE. This
                        // is an inner join, so a line whose size id has no row is not summed under
                        // any size.
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Color is read from the line through LAC_IDCOLOR into COLORES. As an
                        // inner join, it drops lines whose color id has no row, unlike the
                        // CASE-guarded LEFT joins above.
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The client is identified by two invoice columns, FCL_IDCLIENTE and
                        // FCL_IDLOCALCLIENTE, and both must match. Keeping only CLI_ID in this ON
                        // would let one invoice meet every client row that shares that id.
                        // CLI_NOMBRE is the name column.
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Company filter. Every subcase in this switch takes clausulaWhere.
                // clausulaFromWhere is not set here, because no subcase's chain joins LOCAL as LOC
                // before the filter.
                case "EMPRESA":
                    // Joins the line's origin local and that local's company, keeping only listed
                    // companies. Example with companies 2 and 5: "... JOIN EMPRESA EMS ON EMS_ID =
                    // LOC_IDEMPRESA AND EMS.EMS_ID IN ('2','5') ". Because this binds LOC, the
                    // LOCAL subcase below reads LOC without joining LOCAL itself.
                    clausulaWhere = string.Concat("JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA AND EMS.EMS_ID IN (", idSelecciones, ") ");
                    switch (subdesglose.ToUpper())
                    {
                        // Section per company. The fixed text joins ARTICULO then SECCION, and
                        // clausulaWhere is appended after it. Since these reach different tables,
                        // the order of the two pieces only has to keep each alias defined before
                        // its first use in an ON.
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Series under a company filter: ID is fixed at 0, and only the company
                        // joins from clausulaWhere are added, so each row is one invoice series
                        // within the selected companies for one year.
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // LOCAL is not joined in this branch. LOC is the alias clausulaWhere
                        // introduces for the company filter, and {0} and {1} read LOC.LOC_ID and
                        // LOC.LOC_SH from it. Another LOCAL join named LOC here would repeat that
                        // alias.
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Seller per line within the selected companies. The EMP join is written
                        // before clausulaWhere, and neither piece refers to aliases of the other
                        // apart from LAC.
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Agent of the invoice's client within the selected companies. Two
                        // separate inner chains meet in one line: line to origin local to company,
                        // and invoice to client to agent. A line needs a match in both to count.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The company filter brings no ARTICULO, unlike the section filter, so
                        // this branch writes JOIN ARTICULO ART itself after clausulaWhere and then
                        // LEFT joins MARCAS on ART.ART_IDMARCA.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Series filter. The series is a column of the invoice itself, so no table is
                // joined for it. The selection becomes a plain AND condition on FCL.FCL_SERIE.
                case "SERIE":
                    // Example: rows with Id 0 and titles A and B give "AND FCL.FCL_SERIE IN
                    // ('A','B') ". A row with a nonzero Id adds its digits as a quoted literal,
                    // compared with the series text like any other.
                    clausulaWhere = string.Concat("AND FCL.FCL_SERIE IN (", idSelecciones, ") ");
                    // Every subcase here keeps one order: the fixed FROM chain, SqlWhereCmp, the
                    // series condition, then SqlGroupCmp. The text these branches write carries no
                    // {2} or {3} of its own. Whatever year limits the final Format supplies can
                    // reach the query only through SqlWhereCmp or SqlGroupCmp.
                    switch (subdesglose.ToUpper())
                    {
                        // The series test is appended right after SqlWhereCmp, so SqlWhereCmp must
                        // end at a point where an AND condition can follow. SqlGroupCmp must then
                        // complete the query that SqlSelectCmp opened.
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        // Company per series. Origin local and company are joined in the fixed
                        // text, because clausulaWhere adds no joins under this desglose.
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        // The series filter binds no LOC, so this branch joins LOCAL itself
                        // through the line's origin local. Compare the company filter, where the
                        // same join must be left out.
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        // Province per series. The shipping-address chain is written in full here,
                        // before SqlWhereCmp, with the same DIR_TIPOPROPIETARIO = 0 test as
                        // elsewhere.
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        // Zone per series. The LEFT join to ZONA and the CASE keep addresses
                        // without a zone as one 0 / 'VACIO' row. Nothing in the series condition
                        // touches ZON.
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        // The series filter joins nothing, so ARTICULO and the LEFT join to MARCAS
                        // are both written here. Every join stays ahead of SqlWhereCmp and the AND
                        // condition that follows it.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                        // Client per series. CLIENTE is joined on the id and local pair, and the
                        // series condition comes afterwards in the appended AND.
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                SqlWhereCmp,
                                                clausulaWhere, SqlGroupCmp);
                            break;
                    }
                    break;
                // Local filter, applied as a join on the line's origin local. The EMPRESA subcase
                // is the only one that moves the test into the WHERE part.
                case "LOCAL":
                    // Example with locals 4 and 7: "JOIN LOCAL LOC ON LOC_ID =
                    // LAC.LAC_IDLOCALORIGEN AND LOC.LOC_ID IN ('4','7') ". Every subcase that uses
                    // it gains LOC from this text.
                    clausulaWhere = string.Concat("JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN AND LOC.LOC_ID IN (", idSelecciones, ") ");
                    // No LOCAL subcase exists here. Any other name not listed leaves sql
                    // unformatted, as described for the outer switch.
                    switch (subdesglose.ToUpper())
                    {
                        // Section per local. ARTICULO and SECCION are joined in the fixed text,
                        // then clausulaWhere adds the filtered LOCAL.
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // This case joins LOCAL itself to reach EMPRESA, so clausulaWhere, which
                        // would join LOCAL a second time as LOC, is not used. The local filter
                        // moves into the WHERE instead, as an IN on the same list of every
                        // selected local. SqlGroupCmp then follows a WHERE condition, the same
                        // place it takes after the AND filters elsewhere.
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            // With locals 4 and 7, the condition becomes "... AND LOC.LOC_ID IN
                            // ('4','7')" and SqlGroupCmp follows the closing parenthesis directly.
                            // The + inside the Concat argument only glues the date text to the
                            // start of that condition.
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                 "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) " +
                                                 "AND LOC.LOC_ID IN (", idSelecciones, ")", SqlGroupCmp);
                            break;
                        // Series per local: ID 0, with the series text as the name. clausulaWhere
                        // provides the only extra join.
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Agent per local. The client-and-agent chain and the filtered LOCAL join
                        // are independent. A line needs both its invoice's client agent and its
                        // origin local to match.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The local filter has no ARTICULO, so this branch joins ARTICULO after
                        // clausulaWhere and LEFT joins MARCAS from it.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Client per local. The client is taken from the invoice, and the local
                        // from the line's origin local, so one invoice's lines can spread over
                        // several of the selected locals.
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Seller filter on the line's LAC_IDVENDEDOR. Every subcase uses clausulaWhere.
                case "EMPLEADO":
                    // Example with sellers 11 and 14: "JOIN EMPLEADO EMP ON EMP.EMP_ID =
                    // LAC.LAC_IDVENDEDOR AND EMP.EMP_ID IN ('11','14') ". Only lines sold by those
                    // employees pass.
                    clausulaWhere = string.Concat("JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR AND EMP.EMP_ID IN (", idSelecciones, ") ");
                    // No EMPLEADO subcase. Breaking the seller filter down by agent is possible
                    // because the agent uses the separate alias AGE.
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The seller filter binds no LOC, so this branch joins LOCAL through
                        // LAC_IDLOCALORIGEN itself.
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // EMPLEADO appears twice in this query: EMP, from clausulaWhere, is the
                        // line's seller and is filtered, and AGE is the client's agent and is
                        // grouped. The distinct aliases keep the two roles apart.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // ARTICULO and MARCAS are written after clausulaWhere because the seller
                        // filter does not join the article.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Agent filter, reached through the invoice's client. clausulaFromWhere carries
                // the same test without the CLIENTE join.
                case "AGENTE":
                    // Joins CLIENTE on the id and local pair, then the agent as AGE, and keeps
                    // only listed agents. Example with agent 9: "... JOIN EMPLEADO AGE ON
                    // AGE.EMP_ID = CLI.CLI_IDAGENTE AND AGE.EMP_ID IN ('9') ".
                    clausulaWhere = string.Concat("JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE AND AGE.EMP_ID IN (", idSelecciones, ") ");
                    // Only the AGE join and its IN test. ACTIVIDAD, GRUPO and CLIENTE use it,
                    // because their fixed text already joins CLIENTE as CLI. clausulaWhere would
                    // bind CLI a second time.
                    clausulaFromWhere = string.Concat("JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE AND AGE.EMP_ID IN (", idSelecciones, ") ");

                    // No AGENTE subcase. The subcases that need no CLIENTE of their own take
                    // clausulaWhere, which supplies CLI as well as the filter.
                    switch (subdesglose.ToUpper())
                    {
                        // Section per agent. The fixed article chain is followed by clausulaWhere,
                        // which brings CLIENTE and the filtered agent.
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // EMP is the line's seller and is grouped, while AGE from clausulaWhere is
                        // the client's agent and is filtered. The two joins on EMPLEADO never
                        // share an alias.
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // CLIENTE is already in the fixed chain, so clausulaFromWhere adds only
                        // the filtered AGE join, after the LEFT join to ACTIVIDAD. Both read CLI,
                        // which is bound by then.
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaFromWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Same arrangement as ACTIVIDAD: CLIENTE and the LEFT GRUPO join in the
                        // fixed text, and only the agent join comes from clausulaFromWhere.
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaFromWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // CLIENTE is joined here for the name, and clausulaFromWhere then filters
                        // on that client's agent. The result lists, per year, the clients of the
                        // selected agents.
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaFromWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Province filter through the invoice's shipping address. Only the ZONA subcase
                // needs the shorter form.
                case "PROVINCIA":
                    // Joins DIRECCION and then PROVINCIA, keeping only listed provinces. Example
                    // with provinces 28 and 46: "... JOIN PROVINCIA PRV ON PRV_ID =
                    // DIR_IDPROVINCIA AND PRV.PRV_ID IN ('28','46') ".
                    clausulaWhere = string.Concat("JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA AND PRV.PRV_ID IN (", idSelecciones, ") ");
                    // Only the PROVINCIA join and its test. The ZONA subcase uses it because its
                    // fixed text already joins DIRECCION as DIR.
                    clausulaFromWhere = string.Concat("JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA AND PRV.PRV_ID IN (", idSelecciones, ") ");
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Two independent chains: invoice to client to agent, and invoice to
                        // shipping address to province. An invoice must match in both to add its
                        // lines.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // DIRECCION is joined here for the zone, then ZONA as a LEFT join.
                        // clausulaFromWhere adds the province filter last, and its ON reads
                        // DIR_IDPROVINCIA from the DIR bound above.
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                 string.Format("{0} ", clausulaFromWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // ARTICULO and MARCAS come after the address and province joins from
                        // clausulaWhere. None of them refers to the others.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Zone filter. ZONA is LEFT joined, so the selection is applied as a WHERE
                // condition rather than inside a join.
                case "ZONA":
                    // Joins the shipping address and LEFT joins its zone, with no IN in any ON
                    // clause. clausulaCondicion applies the selection instead.
                    clausulaWhere = string.Concat("JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ");
                    // Only the LEFT join to ZONA. The PROVINCIA subcase uses it, because it joins
                    // DIRECCION as DIR itself.
                    clausulaFromWhere = string.Concat("LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ");

                    // The test must sit in the WHERE part. In the ON of a LEFT JOIN it would only
                    // null out ZON for unselected zones and still keep their lines. COALESCE turns
                    // a null zone into 0 so that it can be matched, since IN never matches NULL.
                    clausulaCondicion = "AND COALESCE(ZON.ZON_ID, 0) ";

                    // The selected ids go into IN unquoted. A missing zone counts as 0, so a row
                    // with Id 0 picks the lines whose shipping address has no zone, the same group
                    // the breakdowns label 0 and 'VACIO', together with the other rows.
                    clausulaCondicion += string.Concat("IN (", string.Join(",", seleccion.Filas.Select(f => f.Id)), ") ");
                    // Each subcase writes, in this order: the fixed chain, clausulaWhere or
                    // clausulaFromWhere, SqlWhereCmp, clausulaCondicion and SqlGroupCmp. All zone
                    // joins sit before the condition that reads ZON. No ZONA subcase exists.
                    switch (subdesglose.ToUpper())
                    {
                        // Section per zone. The article chain comes first, then the address and
                        // zone joins. The zone test arrives through clausulaCondicion after
                        // SqlWhereCmp.
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // Agent per zone. The client-and-agent chain and the address-and-zone
                        // joins are independent. Lines of invoices whose address has no zone pass
                        // only if 0 is among the selected Ids.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // DIRECCION is joined in the fixed text for the province. Only the LEFT
                        // join to ZONA is added, from clausulaFromWhere, since clausulaWhere would
                        // bind DIR a second time.
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // ARTICULO and MARCAS are placed after the zone joins and before
                        // SqlWhereCmp. The COALESCE condition still reads ZON, not MAR.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                    }
                    break;
                // Activity filter on the invoice's client. ACTIVIDAD is LEFT joined, so, as with
                // zones, the selection is applied in the WHERE part.
                case "ACTIVIDAD":
                    // Joins CLIENTE on the id and local pair and LEFT joins its activity, with no
                    // test in the ON. Every subcase that does not join CLIENTE itself takes this
                    // text.
                    clausulaWhere = string.Concat("JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON ACT.ACT_ID = CLI.CLI_IDACTIVIDAD ");
                    // Only the LEFT join to ACTIVIDAD. AGENTE, GRUPO and CLIENTE use it, because
                    // their fixed text already joins CLIENTE as CLI.
                    clausulaFromWhere = string.Concat("LEFT JOIN ACTIVIDAD ACT ON ACT.ACT_ID = CLI.CLI_IDACTIVIDAD ");

                    // Example: Ids 6 and 0 give "AND COALESCE(ACT.ACT_ID, 0) IN (6,0) ". The Ids
                    // are read straight from the rows, so any Titulo is ignored here.
                    clausulaCondicion = "AND COALESCE(ACT.ACT_ID, 0) ";
                    // Same rule as for zones: a row with Id 0 selects clients without an
                    // activity.
                    clausulaCondicion += string.Concat("IN (", string.Join(",", seleccion.Filas.Select(f => f.Id)), ") ");
                    // No ACTIVIDAD subcase. All subcases append SqlWhereCmp, clausulaCondicion and
                    // SqlGroupCmp after their joins.
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // CLIENTE and the agent are joined in the fixed text. clausulaFromWhere
                        // then adds only the LEFT join to ACTIVIDAD, so CLI is joined once.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // The address and province chain is written before clausulaWhere. The
                        // client and activity joins that follow read only FCL and CLI.
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // Both CLI-based lookups are LEFT joins here: GRUPO in the fixed text,
                        // ACTIVIDAD from clausulaFromWhere. A client with no group still counts
                        // under 0 / 'VACIO' when its activity is selected.
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            // The client is grouped and named from the CLI joined here, and
                            // clausulaFromWhere adds the activity for the WHERE test.
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                    }
                    break;
                // Group filter on the invoice's client, with the same LEFT join and WHERE
                // arrangement as activities.
                case "GRUPO":
                    // Joins CLIENTE and LEFT joins GRUPO on CLI_IDGRUPO without a test. Subcases
                    // without a CLIENTE join of their own take it whole.
                    clausulaWhere = string.Concat("JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ");
                    // Only the LEFT join to GRUPO. AGENTE, ACTIVIDAD and CLIENTE use it, because
                    // their fixed text already joins CLI.
                    clausulaFromWhere = string.Concat("LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ");

                    // Example: Ids 5 and 0 give "AND COALESCE(GRP.GRP_ID, 0) IN (5,0) ". Clients
                    // in group 5 and clients with no group pass.
                    clausulaCondicion = "AND COALESCE(GRP.GRP_ID, 0) ";
                    // A row with Id 0 selects clients without a group, next to the other ids.
                    clausulaCondicion += string.Concat("IN (", string.Join(",", seleccion.Filas.Select(f => f.Id)), ") ");
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // The client and agent come from the fixed text. The LEFT GRUPO join is
                        // added after them from clausulaFromWhere, and the group test reads it in
                        // the WHERE part.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // Two LEFT joins on the same client. A client with neither activity nor
                        // group yields the 0 / 'VACIO' activity row, and it passes only when 0 is
                        // among the group Ids.
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                    }
                    break;
                // Brand filter on each line's article. MARCAS is LEFT joined, so the selection is
                // a WHERE condition.
                case "MARCA":
                    // ARTICULO is inner joined and MARCAS LEFT joined. A line whose article row is
                    // absent drops out, while an article without a brand reaches the condition as
                    // brand 0.
                    clausulaWhere = string.Concat("JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ");
                    // Only the LEFT join to MARCAS. The SECCION subcase uses it, because its fixed
                    // text already joins ARTICULO as ART.
                    clausulaFromWhere = string.Concat("LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ");

                    // Example: Ids 21 and 0 give "AND COALESCE(MAR.MAR_ID, 0) IN (21,0) ". Lines
                    // of brand 21 and lines whose article has no brand pass.
                    clausulaCondicion = "AND COALESCE(MAR.MAR_ID, 0) ";
                    // A row with Id 0 selects lines whose article has no brand, next to the
                    // other ids.
                    clausulaCondicion += string.Concat("IN (", string.Join(",", seleccion.Filas.Select(f => f.Id)), ") ");
                    // No MARCA subcase. Every subcase except SECCION relies on clausulaWhere to
                    // provide ART.
                    switch (subdesglose.ToUpper())
                    {
                        // ARTICULO comes from the fixed section chain. Appending clausulaWhere
                        // would join it again as ART, hence clausulaFromWhere.
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaFromWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        // Series per brand. ID is 0 and the name is the series. The article and
                        // brand joins come only from clausulaWhere.
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                clausulaCondicion, SqlGroupCmp);
                            break;
                    }
                    break;
                // Size filter on the line's LAC_IDLTALLAJE. It is an inner join with the IN test
                // in the ON, like the section or color filters.
                case "TALLA":
                    // Example with sizes 1 and 2: "JOIN LTALLAJE LTA ON LTA.LTA_ID =
                    // LAC.LAC_IDLTALLAJE AND LTA.LTA_ID IN ('1','2') ".
                    clausulaWhere = string.Concat("JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE AND LTA.LTA_ID IN (", idSelecciones, ") ");
                    // No TALLA subcase. Every subcase takes clausulaWhere and writes the date
                    // range inline.
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // The size filter has no ARTICULO, so this branch joins the article after
                        // clausulaWhere and LEFT joins its brand.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Color filter on the line's LAC_IDCOLOR, applied inside an inner join.
                case "COLOR":
                    // Example with colors 30 and 31: "JOIN COLORES COL ON COL.COL_ID =
                    // LAC.LAC_IDCOLOR AND COL.COL_ID IN ('30','31') ".
                    clausulaWhere = string.Concat("JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR AND COL.COL_ID IN (", idSelecciones, ") ");
                    // No COLOR subcase. All subcases append clausulaWhere after their own joins.
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // ARTICULO and MARCAS come after the color join. The color filter reads
                        // only LAC, so it has no need of ART.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "CLIENTE":
                            sql = string.Format(sql, "CLI.CLI_ID", "CLI.CLI_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
                // Client filter. Most subcases join the filtered CLIENTE through clausulaWhere.
                // AGENTE, ACTIVIDAD and GRUPO join CLIENTE in their fixed text and test it in the
                // WHERE part.
                case "CLIENTE":
                    // Joins CLIENTE on the id and local pair of the invoice and keeps only listed
                    // clients. Example with clients 50 and 51: "... AND CLI.CLI_ID IN ('50','51')
                    // ". The local half of the key is not tested.
                    clausulaWhere = string.Concat("JOIN CLIENTE CLI ON CLI.CLI_ID = FCL.FCL_IDCLIENTE AND CLI.CLI_IDLOCAL = FCL.FCL_IDLOCALCLIENTE AND CLI.CLI_ID IN (", idSelecciones, ") ");
                    // Under this desglose the short form is a WHERE condition, not a join: "AND
                    // CLI.CLI_ID IN (...) ". It follows SqlWhereCmp in the three subcases that
                    // join CLIENTE themselves.
                    clausulaFromWhere = string.Concat("AND CLI.CLI_ID IN (", idSelecciones, ") ");
                    // No CLIENTE subcase. Subcases that need only columns of CLI after the join
                    // reuse the alias from clausulaWhere.
                    switch (subdesglose.ToUpper())
                    {
                        case "SECCION":
                            sql = string.Format(sql, "SEC.SEC_ID", "SEC.SEC_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPRESA":
                            sql = string.Format(sql, "EMS.EMS_ID", "EMS.EMS_NOMBRECOMERCIAL");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "SERIE":
                            sql = string.Format(sql, "0", "FCL.FCL_SERIE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "LOCAL":
                            sql = string.Format(sql, "LOC.LOC_ID", "LOC.LOC_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "EMPLEADO":
                            sql = string.Format(sql, "EMP.EMP_ID", "EMP.EMP_SH");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN EMPLEADO EMP ON EMP.EMP_ID = LAC.LAC_IDVENDEDOR ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // CLIENTE is joined in the fixed text, so the filtered clausulaWhere
                        // cannot be appended. The client test moves to the WHERE part through
                        // clausulaFromWhere.
                        case "AGENTE":
                            sql = string.Format(sql, "AGE.EMP_ID", "AGE.EMP_SH");
                            // Overwrites the local clausulaWhere with the agent join alone. It
                            // affects only this call, because the break follows and each call sets
                            // the variable afresh.
                            clausulaWhere = "JOIN EMPLEADO AGE ON AGE.EMP_ID = CLI.CLI_IDAGENTE ";
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                 string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                string.Format("{0} ", clausulaFromWhere), SqlGroupCmp);
                            break;
                        case "PROVINCIA":
                            sql = string.Format(sql, "PRV.PRV_ID", "PRV.PRV_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "ZONA":
                            sql = string.Format(sql, "CASE WHEN ZON.ZON_ID IS NULL THEN 0 ELSE ZON.ZON_ID END", "CASE WHEN ZON.ZON_NOMBRE IS NULL THEN 'VACIO' ELSE ZON.ZON_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO LEFT JOIN ZONA ZON ON (ZON.ZON_ID = DIR_IDZONA) ",
                                                 string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        // Like AGENTE: clausulaWhere is replaced by the LEFT join to ACTIVIDAD,
                        // and the client test goes after SqlWhereCmp.
                        case "ACTIVIDAD":
                            sql = string.Format(sql, "CASE WHEN ACT.ACT_ID IS NULL THEN 0 ELSE ACT.ACT_ID END", "CASE WHEN ACT.ACT_NOMBRE IS NULL THEN 'VACIO' ELSE ACT.ACT_NOMBRE END");
                            clausulaWhere = "LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD) ";
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                 string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                string.Format("{0} ", clausulaFromWhere), SqlGroupCmp);
                            break;
                        // Same replacement for groups. The LEFT join to GRUPO follows the CLI
                        // join, and the client IN test follows SqlWhereCmp.
                        case "GRUPO":
                            sql = string.Format(sql, "CASE WHEN GRP.GRP_ID IS NULL THEN 0 ELSE GRP.GRP_ID END", "CASE WHEN GRP.GRP_NOMBRE IS NULL THEN 'VACIO' ELSE GRP.GRP_NOMBRE END");
                            clausulaWhere = "LEFT JOIN GRUPO GRP ON GRP.GRP_ID = CLI.CLI_IDGRUPO ";
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE ",
                                                 string.Format("{0} ", clausulaWhere), SqlWhereCmp,
                                                string.Format("{0} ", clausulaFromWhere), SqlGroupCmp);
                            break;
                        // clausulaWhere keeps its filtered CLIENTE join here. ARTICULO and MARCAS
                        // follow it, and the date range is written inline.
                        case "MARCA":
                            sql = string.Format(sql, "CASE WHEN MAR.MAR_ID IS NULL THEN 0 ELSE MAR.MAR_ID END", "CASE WHEN MAR.MAR_NOMBRE IS NULL THEN 'VACIO' ELSE MAR.MAR_NOMBRE END");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL ",
                                                string.Format("{0} ", clausulaWhere), "JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO LEFT JOIN MARCAS MAR ON MAR.MAR_ID = ART.ART_IDMARCA ",
                                                "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "TALLA":
                            sql = string.Format(sql, "LTA.LTA_ID", "LTA.LTA_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                        case "COLOR":
                            sql = string.Format(sql, "COL.COL_ID", "COL.COL_NOMBRE");
                            sql += string.Concat("FROM FACTURACL FCL JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL ",
                                                " AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR ",
                                                string.Format("{0} ", clausulaWhere), "WHERE FCL.FCL_FECHA BETWEEN CAST('01/01/{2}' AS timestamp) AND CAST('12/31/{3} 23:59:59' AS timestamp) ) GROUP BY ID, NOMBRE, ANO ORDER BY ANO DESC,IMPORTE DESC");
                            break;
                    }
                    break;
            }

            // Read from the local clock of the machine running the service at each call. The upper
            // bound is the year before it, so the current year never enters the comparison.
            anoActual = DateTime.Now.Year;

            // The two leading 0 arguments only hold positions {0} and {1}, which were already
            // replaced when the case ran, so desde lands in {2} and anoActual - 1 in {3}. Example:
            // desde 2019 run in 2024 gives the range '01/01/2019' to '12/31/2023 23:59:59'. If
            // desde equals the current year, the lower bound is later than the upper one and
            // BETWEEN matches no line, so the table comes back empty.
            sqlTemporada = string.Format(sql, 0, 0, desde, anoActual - 1);

            // Ejecutar SQL
            DataSet ds = FirebirdService.ObtenerDataset(sqlTemporada, _context.Contexto.Database.Connection.ConnectionString);
            // Only the first table of the DataSet is read. The query is one SELECT, so any further
            // table is not expected.
            DataTable data = ds.Tables[0];

            // anoActual - desde counts the years from desde up to last year, the same span as the
            // date range: desde 2019 in 2024 gives 5, for 2019 through 2023. desde equal to the
            // current year gives 0 together with the empty table described above. A desde after
            // the current year gives a negative count.
            ventasTemporada = ObtenerComparativa(data, (anoActual - desde));

            return ventasTemporada;
        }
    }
}
