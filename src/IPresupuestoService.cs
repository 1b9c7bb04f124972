using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Quotes.
    /// </summary>
    public interface IPresupuestoService
    {
        /// <summary>
        /// Añade el pedido mandado como parámetro asociado al local correspondiente en la base de datos.
        /// </summary>
        /// <param name="pedido">El pedido a añadir.</param>
        /// <returns>Un bool que indica el éxito o fracaso de la operación</returns>
        bool AnadirPresupuesto(PresupuestoDTO pedido, bool importesConIva, string conexionBd = "");


        /// <summary>
        /// Obtiene todos los presupuestos acompañados de datos adicionales que se usan en la lista.
        /// </summary>
        /// <param name="filtro">Filtro para elegir los registros dependiendo de si la descripción del empleado asociado a ellas lo contienen.</param>
        /// <returns>La lista con todos los registros globales de presupuestos con los datos adicionales necesarios.</returns>
        List<PresupuestoBusquedaRapidaDTO> BusquedaRapida(string filtro);

        /// <summary>
        /// Obtiene todos los presupuestos sin filtrar.
        /// </summary>
        /// <returns>La lista con todos los registros de presupuestos (vacía si no hay ninguno).</returns>
        List<Presupuesto> ObtenerTodos();
    }
}
