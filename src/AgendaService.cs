using System;
using System.Collections.Generic;
using VeltaVik.GarlaTo.Dominio.Entidades;

namespace VeltaVik.GarlaTo.Servicios
{
    using Servicios.DTOs.Agenda;
    using Dominio;
    using Dominio.Tipos;

    /// <summary>
    /// Agenda service built on ServicioBase so it can use Conectar.
    /// </summary>
    public class AgendaService:ServicioBase, IAgendaService
    {
        public AgendaService(IUnitOfWork context)
            :base (context)
        {
            
        }

        /// <summary>
        /// Switches the connection when one is given, then returns null.
        /// </summary>
        public List<Agenda> ObtenerPorTecnicoFecha(int idTecnico, DateTime fecha, string conexionBd = "")
        {
            Conectar(conexionBd);

            return null;
        }

        /// <summary>
        /// Returns null without touching the connection.
        /// </summary>
        public List<AgendaDto> ObtenerEventosAgenda(int idTecnico, DateTime fecha,
            TipoFiltroAgenda tipoFiltro, string conexionBd = "")
        {

            return null;
        }
    }
}
