using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Marcas;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Brands; the web listing returns DTOs.
    /// </summary>
    public interface IMarcasService
    {
        List<Marcas> BusquedaRapida(string filtro);
        List<Marcas> ObtenerTodos();

        /// <summary>
        /// Obtiene todas las marcas con pedienteWeb en true.
        /// </summary>
        /// <returns>La lista con todos los registros de marca (vacía si no hay ninguno).</returns>
        List<MarcaDTO> ObtenerActivasWeb(string cnexionBd ="");

        /// <summary>
        /// Obtiene todas las marcas con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Si se indica filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de marcas (vacía si no hay ninguno).</returns>
        List<Marcas> Obtener(string fechaModificacion = "", string conexionBd = "");
    }
}
