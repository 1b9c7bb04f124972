/*
 * Holds an article subfamily mapped to SUBFAMILIA with prefix SFA; IdFamilia holds the number of
 * the family it belongs to.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>A subfamily of articles, within a family.</summary>
    [Tabla("SUBFAMILIA", "SFA")]
    public class Subfamilia
    {
        public int Id { get; set; }
        public int IdFamilia { get; set; }
        public string Nombre { get; set; }
        public string NombreFoto { get; set; }
        public DateTime? FechaModificacion { get; set; }
    }
}
