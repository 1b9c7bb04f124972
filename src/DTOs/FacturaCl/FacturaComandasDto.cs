using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios.DTOs.FacturaCl
{
    /// <summary>A table's order as the tablet shows it: its keys, its table, its total and its lines in order.</summary>
    public class FacturaComandasDto
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdMesa { get; set; }
        public int IdLocalMesa { get; set; }
        public decimal Total { get; set; }
        public List<LineaComandaDto> Articulos { get; set; }
    }
}
