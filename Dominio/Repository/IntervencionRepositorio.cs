namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System;
    using System.Linq;
    using Entidades;
    using IRepositorios;
    using Tipos;

    public class IntervencionRepositorio : Repositorio<Intervencion>, IIntervencionRepositorio
    {
        public IntervencionRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        /// <summary>
        /// A new, unsaved visit of the technician to the customer's address, of the given type, with
        /// its four times at the start hour (an appointment: nothing logged yet) and the first way
        /// of applying time; null when the technician, customer, address or type does not exist.
        /// </summary>
        public Intervencion NuevaIntervencion(int idTecnico, int idCliente, int idLocalCliente, int idDireccion, int idLocalDireccion, DateTime hora, int idTipo)
        {
            var tecnico = new Repositorio<Empleado>(Contexto).GetById(idTecnico);
            var cliente = new Repositorio<Cliente>(Contexto).GetByIdLocal(idCliente, idLocalCliente);
            var direccion = new Repositorio<Direccion>(Contexto).GetByIdLocal(idDireccion, idLocalDireccion);
            var tipo = new Repositorio<IntTipo>(Contexto).GetById(idTipo);
            if (tecnico == null || cliente == null || direccion == null || tipo == null)
                return null;
            return new Intervencion
            {
                IdTecnico = idTecnico, Tecnico = tecnico,
                IdCliente = idCliente, IdLocalCliente = idLocalCliente, Cliente = cliente,
                IdDireccion = idDireccion, IdLocalDireccion = idLocalDireccion, Direccion = direccion,
                IdTipo = idTipo, IntTipo = tipo,
                IntTiempoA = new Repositorio<Int_TiempoA>(Contexto).GetAll().OrderBy(t => t.Id).FirstOrDefault(),
                Fecha = hora.Date, FechaAlta = DateTime.Now,
                HoraSalida = hora, HoraLlegada = hora, HoraSalidaCliente = hora, HoraRegreso = hora
            };
        }

        /// <summary>The visit stored as the given document, with its related rows, or null.</summary>
        public Intervencion GetByDocumento(int idDoc, int idLocalDoc, TipoDocumentoInt tipo)
        {
            return Consultar("ITV_ID = @idDoc AND ITV_IDLOCAL = @idLocalDoc AND ITV_TIPODOCUMENTO = @tipo",
                new { idDoc, idLocalDoc, tipo = (int)tipo }, "Cliente,Direccion,IntTipo,IntModo,IntProgramacion,IntTiempoA,Tecnico").FirstOrDefault();
        }
    }
}
