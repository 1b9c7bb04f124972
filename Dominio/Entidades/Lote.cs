namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>A lot of an article, with its expiry dates.</summary>
    [Tabla("LOTE", "LOT", ConIdLocal = true)]
    public class Lote
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdArticulo { get; set; }
        public string NumLote { get; set; }
        public DateTime? FechaCaducidad { get; set; }
        public DateTime? ConsumirPreferentemente { get; set; }

        /// <summary>The link of a document line to this lot, when it was reached through one (not stored).</summary>
        [NotMapped]
        public LoteDocs LoteDocs { get; set; }
    }
}
