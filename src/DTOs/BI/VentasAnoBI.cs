using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    /// <summary>
    /// Index 0 of each list is last year, 1 the year before, and so on.
    /// </summary>
    public class VentasAnoBI
    {
        public int Id { get; set; }
        public string Titulo { get; set; }
        public List<decimal> VentasAno { get; set; }
        public List<decimal> BeneficiosAno { get; set; }
        public List<decimal> MargenAno { get; set; }
    }
}
