/*
 * Turns sales query results into the figures for BI sales views: yearly series per key, a
 * current-versus-previous breakdown, the date ranges for a period comparison, and a flat line list
 * for a yearly export. ObtenerComparativa and CalcularDesglose read DataTables with NOMBRE, ID,
 * IMPORTE and COSTE columns. They round amounts and percentages to two decimals and compute margin
 * as profit over cost. CalcularFechas returns four formatted date strings: the current range, then
 * the comparison range, each pair end first. ObtenerExcelBIVentas runs its own SQL through
 * FirebirdService and maps each row to a LineaBI.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Servicios.DTOs.BI;

namespace VeltaVik.GarlaTo.Servicios
{
    public partial class BIService : IBIService
    {
        /// <summary>
        /// Comon para los graficos de BI Ventas
        /// </summary>
        private List<VentasAnoBI> ObtenerComparativa(DataTable datos, int numAnos)
        {
            // Builds one VentasAnoBI per key, each with numAnos slots in every series, where index
            // 0 is last year. A row fills the slot for its ANO, and a later row for the same key
            // and year overwrites it.
            var ventasAnoBis = new List<VentasAnoBI>();
            foreach (DataRow row in datos.Rows)
            {
                // IMPORTE is parsed with NumberStyles.Float (exponent allowed, no thousands
                // separators), while COSTE below uses the default Number style. Both use the
                // current culture, the same one ToString used. A null column becomes an empty
                // string and the parse throws.
                var importe = decimal.Parse(row["IMPORTE"].ToString(), NumberStyles.Float);
                importe = decimal.Round(importe, 2);
                var coste = decimal.Parse(row["COSTE"].ToString());
                var importeBeneficio = importe - coste;
                importeBeneficio = decimal.Round(importeBeneficio, 2);
                // Margin is profit over cost, not over sales: importe 150 and coste 100 give
                // beneficio 50 and margen 50.00. With zero or negative cost the margin stays 0.
                var porcentajeMargen = 0m;
                if (coste > 0)
                {
                    porcentajeMargen = (importeBeneficio / coste) * 100;
                    porcentajeMargen = decimal.Round(porcentajeMargen, 2);
                }
                VentasAnoBI ventasAnoBi = null;
                // Rows with ID 0 are grouped by NOMBRE and other rows by ID. The first row always
                // creates a new entry.
                if (ventasAnoBis.Count > 0)
                {
                    var id = int.Parse(row["ID"].ToString());
                    if (id == 0)
                    {
                        var nombre = row["NOMBRE"].ToString();
                        ventasAnoBi = ventasAnoBis.FirstOrDefault(v => v.Titulo == nombre);
                    }
                    else
                    {
                        ventasAnoBi = ventasAnoBis.FirstOrDefault(v => v.Id == id);
                    }
                }
                var anoActual = DateTime.Now.Year;
                // The slot index counts back from last year: with numAnos 3 and current year Y,
                // ANO Y-1 goes to slot 0 and ANO Y-3 to slot 2. ANO must lie between Y-numAnos and
                // Y-1, or the list indexer throws ArgumentOutOfRangeException. The current year is
                // read again for each row.
                var posicion = anoActual - int.Parse(row["ANO"].ToString()) - 1;
                if (ventasAnoBi == null)
                {
                    ventasAnoBi = new VentasAnoBI();
                    ventasAnoBi.Id = int.Parse(row["ID"].ToString());
                    ventasAnoBi.Titulo = row["NOMBRE"].ToString();
                    // All three series are pre-filled with zeros, so years without a row read as 0
                    // and any valid slot can be assigned directly by index.
                    ventasAnoBi.VentasAno = new List<decimal>(numAnos);
                    ventasAnoBi.BeneficiosAno = new List<decimal>(numAnos);
                    ventasAnoBi.MargenAno = new List<decimal>(numAnos);
                    for (var i = 0; i < numAnos; i++)
                    {
                        ventasAnoBi.VentasAno.Add(0);
                        ventasAnoBi.BeneficiosAno.Add(0);
                        ventasAnoBi.MargenAno.Add(0);
                    }
                    ventasAnoBi.VentasAno[posicion] = importe;
                    ventasAnoBi.BeneficiosAno[posicion] = importeBeneficio;
                    ventasAnoBi.MargenAno[posicion] = porcentajeMargen;
                    ventasAnoBis.Add(ventasAnoBi);
                }
                else
                {
                    ventasAnoBi.VentasAno[posicion] = importe;
                    ventasAnoBi.BeneficiosAno[posicion] = importeBeneficio;
                    ventasAnoBi.MargenAno[posicion] = porcentajeMargen;
                }
            }
            return ventasAnoBis;            
        }

        /// <summary>
        /// Compares each key's current figures (datos) with its previous ones (datosAnt): amounts,
        /// shares of the totals, margin on cost and variations, all rounded to two decimals.
        /// Returns the list sorted by current sales, highest first.
        /// </summary>
        private List<DesgloseBI> CalcularDesglose(DataTable datos, DataTable datosAnt)
        {
            // Every current row yields an entry, with no deduplication. A null ID or NOMBRE leaves
            // that property at the DTO's initial value.
            var desglose = new List<DesgloseBI>();
            foreach (DataRow row in datos.Rows)
            {
                var desgloseBi = new DesgloseBI();
                if (!row.IsNull("ID"))
                {
                    desgloseBi.Id = int.Parse(row["ID"].ToString());
                }

                if (!row.IsNull("NOMBRE"))
                {
                    desgloseBi.Titulo = row["NOMBRE"].ToString();
                }

                desglose.Add(desgloseBi);
            }
            //Rellenar desglose con los anteriores que no aparecen
            foreach (DataRow row in datosAnt.Rows)
            {
                // A previous row is added only when no entry has the same title (ID is not
                // compared), so a key found in both tables appears once. Previous rows with a null
                // NOMBRE are skipped.
                if (!row.IsNull("NOMBRE"))
                {
                    var titulo = row["NOMBRE"].ToString();
                    if (desglose.Count(l => l.Titulo == titulo).Equals(0))
                    {
                        var desgloseBi = new DesgloseBI();
                        if (!row.IsNull("ID"))
                        {
                            desgloseBi.Id = int.Parse(row["ID"].ToString());
                        }

                        if (!row.IsNull("NOMBRE"))
                        {
                            desgloseBi.Titulo = row["NOMBRE"].ToString();
                        }

                        desglose.Add(desgloseBi);
                    }
                }
            }

            decimal importeVentasTotal = 0m;
            decimal importeCosteTotal = 0m;
            decimal importeVentasAnteriorTotal = 0m;
            decimal importeCosteAnteriorTotal = 0m;
            // Totals are summed over all rows of each table, unrounded. The row-count guards keep
            // a total at 0 for an empty table instead of parsing the result of Compute.
            if (datos.Rows.Count > 0)
            {
                importeVentasTotal = decimal.Parse(datos.Compute("Sum(IMPORTE)", "").ToString(), NumberStyles.Float);
                importeCosteTotal = decimal.Parse(datos.Compute("Sum(COSTE)", "").ToString());
            }

            if (datosAnt.Rows.Count > 0)
            {
                importeVentasAnteriorTotal = decimal.Parse(datosAnt.Compute("Sum(IMPORTE)", "").ToString(), NumberStyles.Float);
                importeCosteAnteriorTotal = decimal.Parse(datosAnt.Compute("Sum(COSTE)", "").ToString());
            }

            foreach (var desgloseBi in desglose)
            {
                // Single quotes are doubled so the title is a valid string literal in the
                // DataTable filter expression. ISNULL maps a null ID to 0, so such rows match an
                // entry whose Id is 0. Only the first matching row in each table is used.
                var tituloFiltro = (desgloseBi.Titulo ?? "").Replace("'", "''");
                var result = datos.Select("NOMBRE = '" + tituloFiltro + "' AND ISNULL(ID, 0) = " + desgloseBi.Id).FirstOrDefault();
                var resultAnt = datosAnt.Select("NOMBRE = '" + tituloFiltro + "' AND ISNULL(ID, 0) = " + desgloseBi.Id).FirstOrDefault();

                if (result != null)
                {
                    // Datos actuales
                    desgloseBi.ImporteVentas = decimal.Parse(result["IMPORTE"].ToString(), NumberStyles.Float);
                    desgloseBi.ImporteVentas = decimal.Round(desgloseBi.ImporteVentas, 2);
                    // Share of total sales: 25 out of a total of 200 gives 12.50. With a zero or
                    // negative total the share is left unset.
                    if (importeVentasTotal>0)
                    {
                        desgloseBi.TotalPorcentajeVentas = (desgloseBi.ImporteVentas / importeVentasTotal) * 100;
                        desgloseBi.TotalPorcentajeVentas = decimal.Round(desgloseBi.TotalPorcentajeVentas, 2);
                    }
                    
                    var costeActual = decimal.Parse(result["COSTE"].ToString());
                    desgloseBi.ImporteBeneficios = desgloseBi.ImporteVentas - costeActual;
                    desgloseBi.ImporteBeneficios = decimal.Round(desgloseBi.ImporteBeneficios, 2);

                    // Total profit is total sales minus total cost. The share of it is computed
                    // only when that difference is positive.
                    if (importeVentasTotal - importeCosteTotal > 0)
                    {
                        desgloseBi.TotalPorcentajeBeneficios = (desgloseBi.ImporteBeneficios / (importeVentasTotal - importeCosteTotal)) * 100;
                        desgloseBi.TotalPorcentajeBeneficios = decimal.Round(desgloseBi.TotalPorcentajeBeneficios, 2);
                    }

                    if (costeActual > 0)
                    {
                        desgloseBi.PorcentajeMargen = desgloseBi.ImporteBeneficios / costeActual * 100;
                        desgloseBi.PorcentajeMargen = decimal.Round(desgloseBi.PorcentajeMargen, 2);
                    }                    
                }

                // Without a previous row, the previous sales keep the DTO's initial value and the
                // previous cost is 0, so previous profit equals previous sales.
                var costeAnterior = 0m;
                if (resultAnt != null)
                {
                    // Datos anteriores
                    desgloseBi.ImporteVentasAnterior = decimal.Parse(resultAnt["IMPORTE"].ToString(), NumberStyles.Float);
                    costeAnterior = decimal.Parse(resultAnt["COSTE"].ToString());
                }                
                desgloseBi.ImporteVentasAnterior = decimal.Round(desgloseBi.ImporteVentasAnterior, 2);
                // Variation is current minus previous: 120 now and 100 before give 20 and 20.00%.
                // Entries that came only from datosAnt have no current figures assigned, so their
                // current amounts keep their initial values.
                desgloseBi.ImporteVariacionVentas = desgloseBi.ImporteVentas - desgloseBi.ImporteVentasAnterior;
                if (desgloseBi.ImporteVentasAnterior > 0)
                {
                    desgloseBi.PorcentajeVariacionVentas = (desgloseBi.ImporteVariacionVentas/
                                                            desgloseBi.ImporteVentasAnterior)*100;
                    desgloseBi.PorcentajeVariacionVentas = decimal.Round(desgloseBi.PorcentajeVariacionVentas, 2);
                }

                if (importeVentasAnteriorTotal > 0)
                {
                    desgloseBi.TotalPorcentajeVentasAnterior = (desgloseBi.ImporteVentasAnterior/ importeVentasAnteriorTotal)*100;
                    desgloseBi.TotalPorcentajeVentasAnterior = decimal.Round(desgloseBi.TotalPorcentajeVentasAnterior, 2);
                }

                desgloseBi.ImporteBeneficiosAnterior = desgloseBi.ImporteVentasAnterior - costeAnterior;
                desgloseBi.ImporteBeneficiosAnterior = decimal.Round(desgloseBi.ImporteBeneficiosAnterior, 2);
                desgloseBi.ImporteVariacionBeneficios = desgloseBi.ImporteBeneficios - desgloseBi.ImporteBeneficiosAnterior;
                // The percentage is computed only when previous profit is positive; a previous
                // loss or zero leaves it unset.
                if (desgloseBi.ImporteBeneficiosAnterior > 0)
                {
                    desgloseBi.PorcentajeVariacionBeneficios = (desgloseBi.ImporteVariacionBeneficios/
                                                                desgloseBi.ImporteBeneficiosAnterior) * 100;
                    desgloseBi.PorcentajeVariacionBeneficios = decimal.Round(desgloseBi.PorcentajeVariacionBeneficios, 2);
                }

                if (importeVentasAnteriorTotal - importeCosteAnteriorTotal > 0)
                {
                    desgloseBi.TotalPorcentajeBeneficiosAnterior = (desgloseBi.ImporteBeneficiosAnterior/
                                                                    (importeVentasAnteriorTotal-importeCosteAnteriorTotal)) * 100;
                    desgloseBi.TotalPorcentajeBeneficiosAnterior =
                        decimal.Round(desgloseBi.TotalPorcentajeBeneficiosAnterior,2);
                }
                if (costeAnterior > 0)
                {
                    desgloseBi.PorcentajeMargenAnterior = (desgloseBi.ImporteBeneficiosAnterior/costeAnterior)*100;
                    desgloseBi.PorcentajeMargenAnterior = decimal.Round(desgloseBi.PorcentajeMargenAnterior, 2);
                } 
            }
            // Sorting on the current sales amount puts the largest current sales first.
            if (desglose.Count > 0)
                desglose = desglose.OrderByDescending(l => l.ImporteVentas).ToList();            
            return desglose;
        }

        /// <summary>
        /// Returns four strings in this order: end of the current range, start of the current
        /// range, end of the comparison range, start of the comparison range. Every end is at
        /// 23:59:59 and every start is at 00:00:00.
        /// </summary>
        private List<string> CalcularFechas(int periodo, int intervalo, string desde, string fechaFin)
        {
            var fechas = new List<string>();
            var fInicio = DateTime.MinValue;
            // fechaFin is parsed with the current culture. Going through ToShortDateString drops
            // any time part, so the end becomes the last second of that day.
            var fFin = DateTime.Parse(fechaFin);
            var fFin2 = DateTime.Parse(fFin.ToShortDateString() + " 23:59:59");
            
            // Period 1 runs from 1 January of the end date's year.
            if (periodo == 1)//Este año
            { 
               fInicio = DateTime.Parse("01/01/" + fFin2.Year + " 00:00:00");
            }
            // For periods 2 and 3, the start is the beginning of the week (intervalo 0), month
            // (1), quarter (3) or half year (6) that contains the end date. Any other periodo or
            // intervalo leaves the start at DateTime.MinValue.
            if (periodo == 2 || periodo == 3) //Diario Actual, Anteriores
            {
                if (intervalo == 0)
                {                    
                    // Days back to the Sunday before (7 on a Sunday). Going back that many days from
                    // 23:59:59 and adding one second gives 00:00:00 on the Monday that starts the week.
                    var diasASemana = ((int)fFin2.DayOfWeek + 6) % 7 + 1;
                    // On a Wednesday, DayOfWeek is 3, giving (3+6)%7+1 = 3 days back to Sunday
                    // 23:59:59, and the added second makes it Monday 00:00:00.
                    fInicio = fFin2.AddDays(diasASemana * -1);
                    fInicio = fInicio.AddSeconds(1);
                }
                if (intervalo == 1)
                {
                    // First day of the end date's month at midnight, written day first.
                    fInicio = DateTime.Parse("01/" + fFin2.Month + "/" + fFin2.Year + " 00:00:00");
                }
                if (intervalo == 3)
                {
                    // Quarter start month: month 8 gives (7/3)*3+1 = 7, and month 3 gives 1.
                    var mesInicioTrimestre = ((fFin2.Month - 1) / 3) * 3 + 1;
                    fInicio = DateTime.Parse("01/" + mesInicioTrimestre + "/" + fFin2.Year + " 00:00:00");
                }
                if (intervalo == 6)
                {
                    // Months 1 to 6 start the half year in January; months 7 to 12 start it in
                    // July.
                    string semestre = ((fFin2.Month - 1) / 6) == 0 ? "01" : "07";
                    fInicio = DateTime.Parse("01/" + semestre + "/" + fFin2.Year + " 00:00:00");
                }
            }
            // In this custom pattern, / and : are replaced by the current culture's date and time
            // separators.
            var fecFin = string.Format("{0:MM/dd/yyyy HH:mm:ss}", fFin2);
            var fecInicio = string.Format("{0:MM/dd/yyyy HH:mm:ss}", fInicio);
            fechas.Add(fecFin);
            fechas.Add(fecInicio);

            // Period 1 compares with the same year-to-date span in year desde, which must parse as
            // an int. AddYears keeps month, day and time, and moves 29 February to 28 February in
            // a non-leap year.
            if (periodo == 1)//Este año
            {
                fFin2 = fFin2.AddYears(int.Parse(desde) - fFin2.Year);
                fInicio = DateTime.Parse("01/01/" + fFin2.Year + " 00:00:00");
            }
            // Period 2 moves the end date into year desde and recomputes the start with the same
            // interval rule. A week therefore starts on the Monday before the shifted date, which
            // can be a different weekday distance than in the current year.
            if (periodo == 2) //Este año x
            {
                fFin2 = fFin2.AddYears(int.Parse(desde) - fFin2.Year);
                if (intervalo == 0)
                {
                    var diasASemana = ((int)fFin2.DayOfWeek + 6) % 7 + 1;
                    fInicio = fFin2.AddDays(diasASemana * -1);
                    fInicio = fInicio.AddSeconds(1);
                }
                if (intervalo == 1)
                {
                    fInicio = DateTime.Parse("01/" + fFin2.Month + "/" + fFin2.Year + " 00:00:00");
                }
                if (intervalo == 3)
                {
                    var mesInicioTrimestre = ((fFin2.Month - 1) / 3) * 3 + 1;
                    fInicio = DateTime.Parse("01/" + mesInicioTrimestre + "/" + fFin2.Year + " 00:00:00");
                }
                if (intervalo == 6)
                {
                    string semestre = ((fFin2.Month - 1) / 6) == 0 ? "01" : "07";
                    fInicio = DateTime.Parse("01/" + semestre + "/" + fFin2.Year + " 00:00:00");
                }
            }
            // Period 3 compares with the previous interval and ignores desde. The current start
            // and end are each shifted back by one interval.
            if (periodo == 3) //Anteriores
            {
                if (intervalo == 0)
                {
                    // Steps back one week: start and end both move 7 days earlier.
                    fInicio = fInicio.AddDays(-7); 
                    fFin2 = fFin2.AddDays(-7);
                }
                if (intervalo == 1)
                {
                    // A start on the 1st and an end on the 15th move to the 1st and 15th of the
                    // previous month. AddMonths clamps a 31st to the last day of a shorter month.
                    fInicio = fInicio.AddMonths(-1);
                    fFin2 = fFin2.AddMonths(-1);
                }
                if (intervalo == 3)
                {
                    fInicio = fInicio.AddMonths(-3);
                    fFin2 = fFin2.AddMonths(-3);
                }
                if (intervalo == 6)
                {
                    fInicio = fInicio.AddMonths(-6);
                    fFin2 = fFin2.AddMonths(-6);
                }
            }
            fecFin = string.Format("{0:MM/dd/yyyy HH:mm:ss}", fFin2);
            fecInicio = string.Format("{0:MM/dd/yyyy HH:mm:ss}", fInicio);
            // The comparison pair is appended in the same end-then-start order. For any periodo
            // other than 1, 2 or 3 it repeats the current pair.
            fechas.Add(fecFin);
            fechas.Add(fecInicio);
            return fechas;
        }

        /// <summary>
        /// Loads every LALBARANCL line of the ALBARANCL records linked to a FACTURACL whose
        /// FCL_FECHA falls in year ano. Each line comes with customer, address, article and seller
        /// details and is mapped to one LineaBI.
        /// </summary>
        public List<LineaBI> ObtenerExcelBIVentas(int ano)
        {
            // ano is an int, so the formatted filter can only hold a number. The plain JOINs drop
            // any line lacking a joined record, including a PAIS for the province, although no
            // PAIS column is selected. The LEFT JOINs with COALESCE give '' for a missing zone,
            // activity, group, subfamily or brand.
            var sql = string.Format(@" SELECT EMS.EMS_NOMBREFISCAL EMPRESA, LOC.LOC_SH LOCALORIGEN, EMP.EMP_SH AGENTE, CLI.CLI_NOMBRE CLIENTE,
                        DIR.DIR_DIRECCION DIRECCION, DIR.DIR_CP CP, DIR.DIR_POBLACION, PRV_NOMBRE PROVINCIA, COALESCE(ZON1.ZON_NOMBRE,'') ZONADIRECCION,
                        COALESCE(ZON2.ZON_NOMBRE, '') ZONACLIENTE, COALESCE(ACT.ACT_NOMBRE,'') ACTIVIDAD, COALESCE(GRP.GRP_NOMBRE,'') GRUPO,
                        ART.ART_CODARTICULO CODARTICULO, ART.ART_DESCRIPCION DESCRIPCION, SEC.SEC_NOMBRE SECCION, FAM.FAM_NOMBRE FAMILIA,
                        COALESCE(SFA.SFA_NOMBRE, '') SUBFAMILIA, COALESCE(MAR.MAR_NOMBRE,'') MARCA, TAL_NOMBRE TALLAJE, LTA.LTA_NOMBRE TALLA,
	                    COL.COL_NOMBRE COLOR, LAC.LAC_CANTIDAD, LAC.LAC_TASADTO, LAC.LAC_IMPORTE, ACL.ACL_TASADTO, FCL.FCL_TASADTO, ACL.ACL_FECHA FECHAACL,
                        FCL.FCL_FECHA FECHAFCL
                        FROM FACTURACL FCL
                        JOIN ALBARANCL ACL ON FCL.FCL_ID = ACL.ACL_IDFACTURACL AND FCL.FCL_IDLOCAL = ACL.ACL_IDLOCALFACTURACL
                        JOIN CLIENTE CLI ON CLI_ID = FCL_IDCLIENTE AND CLI_IDLOCAL = FCL_IDLOCALCLIENTE
                        LEFT JOIN ZONA ZON2 ON (ZON2.ZON_ID = CLI.CLI_IDZONA)
                        LEFT JOIN ACTIVIDAD ACT ON (ACT.ACT_ID = CLI.CLI_IDACTIVIDAD)
                        LEFT JOIN GRUPO GRP ON (GRP.GRP_ID = CLI.CLI_IDGRUPO)
                        JOIN DIRECCION DIR ON DIR_TIPOPROPIETARIO = 0 AND DIR_ID = FCL_IDDIRECCIONENVIO AND DIR_IDPROPIETARIO = FCL_IDCLIENTE AND DIR_IDLOCALPROPIETARIO = FCL_IDLOCALCLIENTE
                        LEFT JOIN ZONA ZON1 ON (ZON1.ZON_ID = DIR_IDZONA)
                        JOIN PROVINCIA PRV ON PRV_ID = DIR_IDPROVINCIA
                        JOIN PAIS PAI ON PAI_ID = PRV_IDPAIS
                        JOIN LALBARANCL LAC ON ACL.ACL_ID = LAC.LAC_IDALBARANCL  AND ACL.ACL_IDLOCAL = LAC.LAC_IDLOCAL
                        JOIN ARTICULO ART ON ART.ART_ID = LAC.LAC_IDARTICULO
                        JOIN SECCION SEC ON SEC.SEC_ID = ART.ART_IDSECCION
                        JOIN FAMILIA FAM ON FAM.FAM_ID = ART.ART_IDFAMILIA
                        JOIN TALLAJE TAL ON TAL.TAL_ID = LAC.LAC_IDTALLAJE
                        JOIN LTALLAJE LTA ON LTA.LTA_ID = LAC.LAC_IDLTALLAJE
                        JOIN COLORES COL ON COL.COL_ID = LAC.LAC_IDCOLOR
                        LEFT JOIN SUBFAMILIA SFA ON (SFA_ID = ART_IDSUBFAMILIA)
                        LEFT JOIN MARCAS MAR ON (MAR_ID = ART.ART_IDMARCA)
                        JOIN EMPLEADO EMP ON EMP_ID = LAC_IDVENDEDOR
                        JOIN LOCAL LOC ON LOC_ID = LAC.LAC_IDLOCALORIGEN
                        JOIN EMPRESA EMS ON EMS_ID = LOC_IDEMPRESA
                        WHERE EXTRACT (YEAR FROM FCL.FCL_FECHA) = {0}", ano);
            // Runs through FirebirdService, using the connection string of the unit of work's
            // database connection.
            var datos = FirebirdService.ConsultaSql(sql, _context.Contexto.Database.Connection.ConnectionString);
            var lineasBi = new List<LineaBI>();
            foreach (DataRow row in datos.Rows)
            {
                // Text columns without COALESCE give an empty string when null, but a null in a
                // numeric or date column makes its Parse throw. Numbers and dates go through
                // ToString and Parse in the current culture.
                var lineaBi = new LineaBI
                {
                    Empresa = row["EMPRESA"].ToString(),
                    LocalOrigen = row["LOCALORIGEN"].ToString(),
                    Agente = row["AGENTE"].ToString(),
                    Cliente = row["CLIENTE"].ToString(),
                    Direccion = row["DIRECCION"].ToString(),
                    Cp = row["CP"].ToString(),
                    DirPoblacion = row["DIR_POBLACION"].ToString(),
                    Provincia = row["PROVINCIA"].ToString(),
                    ZonaDireccion = row["ZONADIRECCION"].ToString(),
                    ZonaCliente = row["ZONACLIENTE"].ToString(),
                    Actividad = row["ACTIVIDAD"].ToString(),
                    Grupo = row["GRUPO"].ToString(),
                    CodArticulo = int.Parse(row["CODARTICULO"].ToString()),
                    Descripcion = row["DESCRIPCION"].ToString(),
                    Seccion = row["SECCION"].ToString(),
                    Familia = row["FAMILIA"].ToString(),
                    Subfamilia = row["SUBFAMILIA"].ToString(),
                    Marca = row["MARCA"].ToString(),
                    Talla = row["TALLA"].ToString(),
                    Color = row["COLOR"].ToString(),
                    LacCantidad = double.Parse(row["LAC_CANTIDAD"].ToString()),
                    LacTasaDto = double.Parse(row["LAC_TASADTO"].ToString()),
                    LacImporte = decimal.Parse(row["LAC_IMPORTE"].ToString()),
                    AclTasaDto = double.Parse(row["ACL_TASADTO"].ToString()),
                    FclTasaDto = double.Parse(row["FCL_TASADTO"].ToString()),
                    FechaAcl = DateTime.Parse(row["FECHAACL"].ToString()),
                    FechaFcl = DateTime.Parse(row["FECHAFCL"].ToString())
                };
                lineasBi.Add(lineaBi);
            }            
            return lineasBi;
        }
    }
}
