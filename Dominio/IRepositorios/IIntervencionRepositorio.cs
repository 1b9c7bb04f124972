/*
 * Extends the intervention repository with a factory that takes technician, client, address, time
 * and type, and with a lookup by document id, local and type.
 */
namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using System;
    using Entidades;
    using Tipos;

    public interface IIntervencionRepositorio : IRepositorio<Intervencion>
    {
        Intervencion NuevaIntervencion(int idTecnico, int idCliente, int idLocalCliente, int idDireccion, int idLocalDireccion, DateTime hora, int idTipo);
        Intervencion GetByDocumento(int idDoc, int idLocalDoc, TipoDocumentoInt tipo);
    }
}
