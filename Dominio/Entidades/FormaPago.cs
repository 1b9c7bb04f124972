namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A payment method; TipoWeb is the web shop's code for it.</summary>
    [Tabla("FORMAPAGO", "FPA")]
    public class FormaPago
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public int TipoWeb { get; set; }
        public int IdModoPagoDefecto { get; set; }
    }
}
