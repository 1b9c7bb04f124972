using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Items to receive on a supplier order, keyed by id plus idLocal.
    /// </summary>
    public interface IPedidoArticuloRecibirService
    {
        /// <summary>
        /// Obtiene la lista de registro de la tabla de recibir artículos de un pedido determinado.
        /// </summary>
        /// <param name="idPedidoPr">El id del pedido que contiene los PedidoArticuloRecibir a buscar.</param>
        /// <param name="idLocalPedidoPr">El id Local del pedido que contiene los PedidoArticuloRecibir a buscar.</param>
        /// <returns>La lista con todos los registros de PedidoArticuloRecibir (vacía si no hay ninguno).</returns>
        List<PedidoArticuloRecibir> ObtenerPorPedido(int idPedidoPr, int idLocalPedidoPr, string conexionBd = "");

        /// <summary>
        /// Crea un nuevo PedidoArticuloRecibir con los datos mandados como parámetros.
        /// </summary>
        /// <param name="idPedidoPr">El id del pedido .</param>
        /// <param name="idLocalPedidoPr">El idLocal del pedido.</param>
        /// <param name="idArticulo">El id del artículos.</param>
        /// <param name="cantidad">La cantidad.</param>
        /// <returns>El PedidoArticuloRecibir recién creado o null si no se pudo crear el article completo.</returns>
        PedidoArticuloRecibir Nuevo(int idPedidoPr, int idLocalPedidoPr, int idArticulo, decimal cantidad, string conexionBd = "");

        /// <summary>
        /// Borra la entidad con el id y idLocal mandado como parámetros
        /// </summary>
        /// <param name="id">La id de la entidad</param>
        /// <param name="idLocal">El idLocal de la entidad</param>
        void Borrar(int id, int idLocal, string conexionBd = "");

        /// <summary>
        /// Actualiza la entidad con el id y idLocal mandado como parámetros
        /// </summary>
        /// <param name="id">La id de la entidad</param>
        /// <param name="idLocal">El idLocal de la entidad</param>
        /// <param name="cantidad">La cantidad</param>
        void Actualizar(int id, int idLocal, decimal cantidad, string conexionBd = "");


    }
}
