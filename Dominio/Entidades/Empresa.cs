/*
 * A company with its fiscal and trade names; Local.IdEmpresa and LTarifa.IdEmpresa point to it.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A company of the group.</summary>
    [Tabla("EMPRESA", "EMS")]
    public class Empresa
    {
        public int Id { get; set; }
        public string NombreFiscal { get; set; }
        public string NombreComercial { get; set; }
    }
}
