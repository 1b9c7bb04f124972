/*
 * Declares the Articulo contract, mixing entity results with DTOs for quick search, detail,
 * ArticuloPrestaDTO listings and lots; members with conexionBd let the caller pass a connection or
 * leave it out.
 */
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Servicios.DTOs.Articulo;
using VeltaVik.GarlaTo.Servicios.DTOs.Lotes;

namespace VeltaVik.GarlaTo.Servicios
{
    public interface IArticuloService
    {
        List<ArticuloBusquedaRapidaDTO> BusquedaRapida(string filtro);
        List<Articulo> ObtenerTodos();
        /// <summary>
        /// Obtener is overloaded: an int id returns one entity, while a fechaModificacion string
        /// returns a list of ArticuloPrestaDTO.
        /// </summary>
        Articulo Obtener(int id);
        ArticuloDTO ObtenerPorId(int idArticulo, string conexionBd = "");
        List<ArticuloPrestaDTO> Obtener(string fechaModificacion, string conexionBd = "");
        List<ArticuloPrestaDTO> ObtenerCombinaciones(string conexionBd = "");

        List<LotesDto> ObtenerLotes(int idArticulo, string conexionBd = "");
    }
}
