namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>Stock of an article in a local, by packaging, size, colour and lot (lot 0/0: none).</summary>
    [Tabla("LEXISTENCIA", "LEX")]
    public class LExistencia
    {
        public int Id { get; set; }
        public int IdArticulo { get; set; }
        public int IdLocal { get; set; }
        public int IdEmbalaje { get; set; }
        public int IdTallaje { get; set; }
        public int IdLTallaje { get; set; }
        public int IdColor { get; set; }
        public int IdLote { get; set; }
        public int IdLocalLote { get; set; }
        public decimal Disponible { get; set; }
        public decimal Reservado { get; set; }
        public decimal Pedido { get; set; }
        public decimal Peso { get; set; }
    }
}
