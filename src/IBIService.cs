/*
 * Declares the sales reporting queries. There is one totals query, then a pair of methods for each
 * of fourteen dimensions: a breakdown returning DesgloseBI rows and a comparison returning
 * VentasAnoBI rows. It also declares a nested breakdown pair chosen by strings, a yearly export
 * and a client-by-section query. The breakdown-style calls all take the same periodo, intervalo,
 * desde and fechaFin arguments, so one filter set can be passed to each of them.
 */
using VeltaVik.GarlaTo.Servicios.DTOs.BI;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IBIService
    {
        /// <summary>
        /// Takes the same four window arguments as each VentasDesglose method but returns a single
        /// TotalesVentasBI instead of a list.
        /// </summary>
        TotalesVentasBI ObtenerTotalesVentas(int periodo, int intervalo, string desde, string fechaFin);
        List<DesgloseBI> VentasDesgloseSecciones(int periodo, int intervalo, string desde, string fechaFin);
        /// <summary>
        /// Each comparison method takes only an int desde, while the breakdown methods take desde
        /// as a string, so a caller sharing one filter must convert between the two forms.
        /// </summary>
        List<VentasAnoBI> VentasComparativaSecciones(int desde);
        List<DesgloseBI> VentasDesgloseEmpresas(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaEmpresas(int desde);
        List<DesgloseBI> VentasDesgloseSeries(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaSeries(int desde);
        List<DesgloseBI> VentasDesgloseLocales(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaLocales(int desde);
        List<DesgloseBI> VentasDesgloseEmpleados(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaEmpleados(int desde);
        List<DesgloseBI> VentasDesgloseAgentes(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaAgentes(int desde);
        List<DesgloseBI> VentasDesgloseProvincias(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaProvincias(int desde);
        List<DesgloseBI> VentasDesgloseZonas(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaZonas(int desde);
        List<DesgloseBI> VentasDesgloseActividades(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaActividades(int desde);
        List<DesgloseBI> VentasDesgloseGrupos(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaGrupos(int desde);
        List<DesgloseBI> VentasDesgloseMarcas(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaMarcas(int desde);
        List<DesgloseBI> VentasDesgloseTallas(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaTallas(int desde);
        List<DesgloseBI> VentasDesgloseColores(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaColores(int desde);
        List<DesgloseBI> VentasDesgloseClientes(int periodo, int intervalo, string desde, string fechaFin);
        List<VentasAnoBI> VentasComparativaClientes(int desde);
        /// <summary>
        /// Adds a ListaSeleccion and the desglose and subdesglose strings to the usual window
        /// arguments, so the dimensions are picked by string value rather than by method name as in
        /// the fixed pairs above.
        /// </summary>
        List<DesgloseBI> SubdesgloseVentas(ListaSeleccion seleccion, int periodo, int intervalo, string desde, string fechaFin, string desglose, string subdesglose);
        /// <summary>
        /// Unlike the fixed comparison methods it also takes periodo and intervalo, but it has no
        /// fechaFin and takes desde as an int.
        /// </summary>
        List<VentasAnoBI> SubdesgloseComparativaVentas(ListaSeleccion seleccion, int periodo, int intervalo, int desde, string desglose, string subdesglose);
        /// <summary>
        /// Keyed only by ano, with none of the window arguments.
        /// </summary>
        List<LineaBI> ObtenerExcelBIVentas(int ano);
        /// <summary>
        /// Takes the breakdown window arguments but returns VentasClientePorSeccion rows instead of
        /// DesgloseBI.
        /// </summary>
        List<VentasClientePorSeccion> VentasClientesSecciones(int periodo, int intervalo, string desde, string fechaFin);
    }
}
