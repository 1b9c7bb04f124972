using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Printer listing.
    /// </summary>
    public interface IImpresoraService
    {
        /// <summary>
        /// Obtiene las impresoras disponibles.
        /// </summary>
        /// <returns>La  lista (vacía si no hay ninguna).</returns>
        List<string> ObtenerImpresoras();
    }
}
