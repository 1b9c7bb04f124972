namespace VeltaVik.GarlaTo.Dominio.Tipos
{
    /// <summary>Which of a day's agenda events are listed: all, those not finished yet, or those already finished.</summary>
    public enum TipoFiltroAgenda
    {
        Todos = 0,
        Pendientes = 1,
        Finalizados = 2
    }
}
