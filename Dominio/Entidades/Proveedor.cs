/*
 * Supplier as a plain data object mapped to PROVEEDOR with prefix PRO, without ConIdLocal.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A supplier.</summary>
    [Tabla("PROVEEDOR", "PRO")]
    public class Proveedor
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
