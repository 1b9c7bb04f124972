/*
 * Gathers behind one interface the repositories for every entity the domain uses, all sharing the
 * same context. Callers fetch a repository from its property, stage inserts, updates, deletes or
 * stock changes through it, then call Save once. Because all repositories write through one
 * context in one transaction, changes made through several of them are committed together or not
 * at all. Most repositories are the generic IRepositorio; a few are specialised interfaces that
 * add entity-specific queries.
 */
namespace VeltaVik.GarlaTo.Dominio
{
    using Entidades;
    using IRepositorios;

    /// <summary>
    /// One context over one database connection, with a repository per entity. Save writes every
    /// pending change in one transaction and returns the number of rows written.
    /// </summary>
    public interface IUnitOfWork
    {
        /// <summary>
        /// The shared context itself; changes made directly on it are pending alongside those
        /// staged through the repositories and are written by the same Save.
        /// </summary>
        Contexto Contexto { get; }
        /// <summary>
        /// Nothing staged through any repository, including stock changes from
        /// ActualizarDisponible, reaches the database until this runs; a return of 0 means no rows
        /// were written.
        /// </summary>
        int Save();

        /// <summary>
        /// Generic repositories expose only the IRepositorio members; entities that need extra
        /// queries have their own interface types.
        /// </summary>
        IRepositorio<Actividad> ActividadRepositorio { get; }
        /// <summary>
        /// Specialised: adds a single-article load with its VAT type and a unit-cost query that
        /// returns 0 when the article is missing.
        /// </summary>
        IArticuloRepositorio ArticuloRepositorio { get; }
        IRepositorio<Iva> IvaRepositorio { get; }
        /// <summary>
        /// Specialised: maps a decimal rate to its id.
        /// </summary>
        IIvaTasaRepositorio IvaTasaRepositorio { get; }
        IRepositorio<CuentaContable> CuentaContableRepositorio { get; }
        IRepositorio<Seccion> SeccionRepositorio { get; }
        IRepositorio<Familia> FamiliaRepositorio { get; }
        IRepositorio<Subfamilia> SubfamiliaRepositorio { get; }
        IRepositorio<Marcas> MarcasRepositorio { get; }
        IRepositorio<Colores> ColoresRepositorio { get; }
        IRepositorio<Tallaje> TallajeRepositorio { get; }
        IRepositorio<LTallaje> LTallajeRepositorio { get; }
        IRepositorio<Embalaje> EmbalajeRepositorio { get; }
        /// <summary>
        /// Specialised: stock changes queued here must be followed by Save, and a change of zero
        /// does nothing.
        /// </summary>
        ILExistenciaRepositorio LExistenciaRepositorio { get; }
        IRepositorio<Lote> LoteRepositorio { get; }
        /// <summary>
        /// Specialised: finds the lot link of a sale line.
        /// </summary>
        ILoteDocsRepositorio LoteDocsRepositorio { get; }
        IRepositorio<Empresa> EmpresaRepositorio { get; }
        IRepositorio<Local> LocalRepositorio { get; }
        /// <summary>
        /// Specialised: adds login and clock-in queries.
        /// </summary>
        IEmpleadoRepositorio EmpleadoRepositorio { get; }
        IRepositorio<Pais> PaisRepositorio { get; }
        IRepositorio<Provincia> ProvinciaRepositorio { get; }
        IRepositorio<Zona> ZonaRepositorio { get; }
        IRepositorio<Grupo> GrupoRepositorio { get; }
        IRepositorio<Cliente> ClienteRepositorio { get; }
        IRepositorio<Direccion> DireccionRepositorio { get; }
        IRepositorio<Obra> ObraRepositorio { get; }
        IRepositorio<Proveedor> ProveedorRepositorio { get; }
        IRepositorio<ArticuloProveedor> ArticuloProveedorRepositorio { get; }
        /// <summary>
        /// Specialised: NuevaFacturaDirecta returns an invoice that stays unsaved until it is
        /// written through this unit of work and Save.
        /// </summary>
        IFacturaClRepositorio FacturaClRepositorio { get; }
        IRepositorio<AlbaranCl> AlbaranClRepositorio { get; }
        IRepositorio<LAlbaranCl> LAlbaranClRepositorio { get; }
        IRepositorio<LImportes> LImportesRepositorio { get; }
        IRepositorio<LPresupuesto> LPresupuestoRepositorio { get; }
        IRepositorio<Agenda> AgendaRepositorio { get; }
        /// <summary>
        /// Specialised: adds a lookup by id and local.
        /// </summary>
        IAgendaEmpleadoRepositorio AgendaEmpleadoRepositorio { get; }
        IRepositorio<LTarifa> LTarifaRepositorio { get; }
        IRepositorio<Mesa> MesaRepositorio { get; }
        IRepositorio<Salon> SalonRepositorio { get; }
        /// <summary>
        /// Specialised: adds a factory and a lookup by document.
        /// </summary>
        IIntervencionRepositorio IntervencionRepositorio { get; }
        IRepositorio<IntTipo> IntTipoRepositorio { get; }
        IRepositorio<IntModo> IntModoRepositorio { get; }
        IRepositorio<IntProgramacion> IntProgramacionRepositorio { get; }
        IRepositorio<Int_TiempoA> Int_TiempoARepositorio { get; }
        /// <summary>
        /// Specialised: adds a lookup by client.
        /// </summary>
        IBonoClienteRepositorio BonoClienteRepositorio { get; }
        IRepositorio<Reparacion> ReparacionRepositorio { get; }
        IRepositorio<LReparacion> LReparacionRepositorio { get; }
        IRepositorio<LPiezas> LPiezasRepositorio { get; }
        /// <summary>
        /// Specialised: adds the pending-orders query.
        /// </summary>
        IPedidoPrRepositorio PedidoPrRepositorio { get; }
        IRepositorio<LPedidoPr> LPedidoPrRepositorio { get; }
        IRepositorio<AlbaranPr> AlbaranPrRepositorio { get; }
        IRepositorio<LAlbaranPr> LAlbaranPrRepositorio { get; }
        IRepositorio<PedidoArticuloRecibir> PedidoArticuloRecibirRepositorio { get; }
        IRepositorio<Presupuesto> PresupuestoRepositorio { get; }
        IRepositorio<Cobro> CobroRepositorio { get; }
        IRepositorio<CobroDocumentos> CobroDocumentosRepositorio { get; }
        IRepositorio<FormaPago> FormaPagoRepositorio { get; }
        IRepositorio<Pago> PagoRepositorio { get; }
        IRepositorio<Reserva> ReservaRepositorio { get; }
        IRepositorio<LReserva> LReservaRepositorio { get; }
        IRepositorio<ArticuloColor> ArticuloColorRepositorio { get; }
        IRepositorio<ArticuloCuentaContable> ArticuloCuentaContableRepositorio { get; }
        IRepositorio<ArticuloEan> ArticuloEanRepositorio { get; }
        IRepositorio<ArticuloEmbalaje> ArticuloEmbalajeRepositorio { get; }
        IRepositorio<ArticuloMarca> ArticuloMarcaRepositorio { get; }
        IRepositorio<ArticuloMontaje> ArticuloMontajeRepositorio { get; }
        IRepositorio<ArticuloTalla> ArticuloTallaRepositorio { get; }
        IRepositorio<ArticuloUbicacion> ArticuloUbicacionRepositorio { get; }
        IRepositorio<ArticuloUnidad> ArticuloUnidadRepositorio { get; }
        IRepositorio<CaracteristicasGrupo> CaracteristicasGrupoRepositorio { get; }
        IRepositorio<Comentarios> ComentariosRepositorio { get; }
        IRepositorio<ComentariosGrupo> ComentariosGrupoRepositorio { get; }
        IRepositorio<NotaTransporte> NotaTransporteRepositorio { get; }
        IRepositorio<Regularizacion> RegularizacionRepositorio { get; }
        IRepositorio<LRegularizacion> LRegularizacionRepositorio { get; }
        IRepositorio<Traspaso> TraspasoRepositorio { get; }
        IRepositorio<LTraspaso> LTraspasoRepositorio { get; }
        IRepositorio<Tarifa> TarifaRepositorio { get; }
        IRepositorio<TipoAusencia> TipoAusenciaRepositorio { get; }
        IRepositorio<RegistroEmpresa> RegistroEmpresaRepositorio { get; }
        IRepositorio<Divisa> DivisaRepositorio { get; }
        IRepositorio<FacturaPr> FacturaPrRepositorio { get; }
        IRepositorio<Gasto> GastoRepositorio { get; }
        IRepositorio<Inventario> InventarioRepositorio { get; }
        IRepositorio<GrupoPermisos> GruposPermisosRepositorio { get; }
        IRepositorio<Fichaje> FichajeRepositorio { get; }
    }
}
