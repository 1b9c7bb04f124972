/*
 * Declares operations on FacturaCl invoices: creation, lookup by an id and local id pair, adding
 * and removing articles and comments, deletion, and a comanda path through ImprimirComanda,
 * CerrarComanda and the FacturaComandasDto methods. Most members take an optional conexionBd that
 * defaults to the empty string.
 */
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.FacturaCl;
using System.Collections.Generic;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IFacturaClService
    {
        List<FacturaCl> ObtenerTodos();
        /// <summary>
        /// This is the parameterless overload. The other NuevaFacturaDirecta takes idEmpleado,
        /// idMesa and idLocalMesa, and because its conexionBd is optional, a call with three ints
        /// resolves to that one.
        /// </summary>
        FacturaCl NuevaFacturaDirecta();
        List<FacturaClBusquedaRapidaDTO> BusquedaRapida(string filtro);

        /// <summary>
        /// Crea una factura Directa con los parámetros obtenidos
        /// </summary>
        /// <param name="idEmpleado">identificador del empleado</param>
        /// <param name="idMesa"> identificador de la mesa</param>
        /// <param name="idLocalMesa"> identificador del local de la mesa</param>
        FacturaCl NuevaFacturaDirecta(int idEmpleado, int idMesa, int idLocalMesa, string conexionBd = "");

        FacturaCl Obtener(int id, int idLocal, string conexionBd = "");

        /// <summary>
        /// Crear una Factura completa para la FacturaCl
        /// </summary>
        FacturaCl CrearFactura(FacturaCl facturaCl, int idArticulo, int idVendedor, int idTarifa, int idLocalTarifa, int idEmpresa, decimal cantidad, int idLote, int idLocalLote, string conexionBd ="");

        FacturaCl AnadirComentario(int idFactura, int idLocal, int idArticulo, string comentario, int idVendedor, string conexionBd = "");

        /// <summary>
        /// Takes the same article arguments as CrearFactura, but identifies the invoice by
        /// idFactura and idLocal instead of receiving a FacturaCl.
        /// </summary>
        FacturaCl AnadirArticulo(int idFactura, int idLocal, int idArticulo, int idVendedor, int idTarifa, int idLocalTarifa, int idEmpresa, decimal cantidad, int idLote, int idLocalLote, string conexionBd = "");

        FacturaCl BorrarComentario(int idFactura, int idLocal, int numLinea, string conexionBd = "");

        /// <summary>
        /// Removes by numLinea. The other BorrarArticulo overload takes idLinea plus idLocalLinea
        /// and returns FacturaComandasDto; three int arguments select this overload and four select
        /// the other.
        /// </summary>
        FacturaCl BorrarArticulo(int idFactura, int idLocal, int numLinea, string conexionBd = "");

        /// <summary>
        /// Reports the outcome as a bool, unlike the line-level removals, which return a FacturaCl.
        /// </summary>
        bool BorrarFactura(int idFactura, int idLocal, string conexionBd = "");

        /// <summary>
        /// Takes the comanda as a string and returns an int.
        /// </summary>
        int ImprimirComanda(int idFactura, int idLocal, string comanda, string conexionBd = "");

        void CerrarComanda(int idFactura, int idLocal, string conexionBd = "");

        FacturaComandasDto ObtenerComanda(int idFactura, int idLocalFactura, string conexionBd = "");
        /// <summary>
        /// Takes both the invoice id pair and the mesa id pair, whereas AnadirArticulo has no mesa
        /// arguments.
        /// </summary>
        FacturaComandasDto PedirArticulo(int idFactura, int idLocalFactura, int idMesa, int idLocalMesa, int idArticulo, int idVendedor, int idTarifa, int idLocalTarifa, int idEmpresa, decimal cantidad, int idLote, int idLocalLote, string conexionBd = "");
        FacturaComandasDto BorrarArticulo(int idFactura, int idLocalFactura, int idLinea, int idLocalLinea, string conexionBd = "");
	}
}
