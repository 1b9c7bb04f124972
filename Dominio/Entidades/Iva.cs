namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A VAT type; its rates over time are IvaTasa rows.</summary>
    [Tabla("IVA", "IVA")]
    public class Iva
    {
        public int Id { get; set; }
        public string Nombre { get; set; }

        /// <summary>The rates of this type over time; the latest (highest Id) is the current one.</summary>
        public System.Collections.Generic.List<IvaTasa> ListaIvaTasa { get; set; } = new System.Collections.Generic.List<IvaTasa>();
    }
}
