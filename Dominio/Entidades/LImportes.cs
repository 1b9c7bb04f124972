namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.Collections.Generic;
    using Tipos;

    /// <summary>The VAT breakdown row of a document for one rate (TipoDocumento says which document).</summary>
    [Tabla("LIMPORTES", "LIM")]
    public class LImportes
    {
        public int Id { get; set; }
        public int IdDocumento { get; set; }
        public int IdLocalDocumento { get; set; }
        public int TipoDocumento { get; set; }
        public DateTime FechaDocumento { get; set; }
        public int IdIva { get; set; }
        public decimal TasaIva { get; set; }
        public decimal TasaDto { get; set; }
        public decimal Base { get; set; }
        public decimal Cuota { get; set; }
        public string TieneRecargo { get; set; } = "N";

        /// <summary>
        /// Adds an amount at a line's VAT rate to the row of that rate, appending the row when the
        /// document has none, and recalculates the row's VAT. Returns how much that VAT changed.
        /// </summary>
        public static decimal Sumar(List<LImportes> lista, decimal importe, LAlbaranCl linea, TipoDocumentoLImportes tipo, DateTime? fecha)
        {
            if (importe == 0)
                return 0;
            var fila = lista.Find(l => l.TasaIva == linea.TasaIva);
            if (fila == null)
            {
                fila = new LImportes
                {
                    TipoDocumento = (int)tipo,
                    FechaDocumento = fecha ?? DateTime.Now,
                    IdIva = linea.IdIvaTasa,
                    TasaIva = linea.TasaIva
                };
                lista.Add(fila);
            }
            var cuota = fila.Cuota;
            fila.Base += importe;
            fila.Cuota = Math.Round(fila.Base * fila.TasaIva / 100, 2);
            return fila.Cuota - cuota;
        }

        /// <summary>Gives the rows not stored yet (Id 0) the key of their document.</summary>
        public static List<LImportes> DelDocumento(List<LImportes> lista, int idDocumento, int idLocalDocumento)
        {
            foreach (var fila in lista ?? new List<LImportes>())
                if (fila.Id == 0)
                {
                    fila.IdDocumento = idDocumento;
                    fila.IdLocalDocumento = idLocalDocumento;
                }
            return lista;
        }
    }
}
