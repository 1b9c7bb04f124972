using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Single company registration record.
    /// </summary>
    public interface IRegistroEmpresaService
    {
        /// <summary>
        /// Obtiene el único registro de empresa que hay en la base de datos.
        /// </summary>
        /// <returns>El registro obtenido, o null si no se pudo obtener ninguna.</returns>
        RegistroEmpresa Obtener();
    }
}
