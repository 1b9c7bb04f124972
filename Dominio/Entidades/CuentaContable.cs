namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>An account of the chart of accounts.</summary>
    [Tabla("CUENTACONTABLE", "CCO")]
    public class CuentaContable
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
