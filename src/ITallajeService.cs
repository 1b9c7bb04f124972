using VeltaVik.GarlaTo.Dominio.Entidades;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Sizing lookups.
    /// </summary>
    public interface ITallajeService
    {
        List<Tallaje> BusquedaRapida(string filtro);
        List<Tallaje> ObtenerTodos(string conexionBd = "");

        /// <summary>
        /// Obtiene todos los Tallajes con fecha de modificación superior a la indicada.
        /// </summary>
        /// <param name="fechaModificacion">Filtra por fecha mayor a la indicada..</param>
        /// <returns>La lista con todos los registros de Tallaje (vacía si no hay ninguno).</returns>
        List<Tallaje> Obtener(string fechaModificacion = "", string conexionBd = "");
    }
}
