/*
 * Owns one Contexto for the given connection string and hands out repositories over it. Each
 * repository is built on first request and then reused, so all of them read through and record
 * changes in the same context, and a single Save writes all pending changes together. Dispose
 * releases the context, and the cached repositories still point at it afterwards.
 */
namespace VeltaVik.GarlaTo.Dominio
{
    using System;
    using System.Collections.Generic;
    using Entidades;
    using IRepositorios;
    using Repository;

    /// <summary>
    /// The unit of work over a Firebird database, made from its connection string. Repositories
    /// are created on first use and share the context.
    /// </summary>
    public class UnitOfWork : IUnitOfWork, IDisposable
    {
        /// <summary>
        /// Entries are keyed by the type the factory returns: IRepositorio&lt;T&gt; for plain
        /// entities and the concrete class for specialised ones. So IRepositorio&lt;Articulo&gt;
        /// and ArticuloRepositorio would be separate entries holding separate instances.
        /// </summary>
        private readonly Dictionary<Type, object> _repositorios = new Dictionary<Type, object>();

        public UnitOfWork(string connectionString)
        {
            // The context is made here at once; no repository exists until a property below is
            // first read.
            Contexto = new Contexto(connectionString);
        }

        public Contexto Contexto { get; }

        public int Save()
        {
            // One call covers the changes recorded through every repository of this unit, since
            // they all share this context; the result is whatever Guardar returns.
            return Contexto.Guardar();
        }

        public void Dispose()
        {
            // Repositories cached in the dictionary keep their reference to this context, so they
            // must not be used once it is disposed.
            Contexto.Dispose();
        }

        private IRepositorio<T> Repositorio<T>() where T : class
        {
            // The lambda runs only on the first request for IRepositorio<T>.
            return Repositorio(() => new Repositorio<T>(Contexto));
        }

        private R Repositorio<R>(Func<R> crear)
        {
            // On a miss, the factory runs and its instance is stored; on a hit, the stored
            // instance is returned as is. So any state a repository holds, such as the unsaved
            // stock rows LExistenciaRepositorio keeps, lasts as long as this unit of work.
            if (!_repositorios.TryGetValue(typeof(R), out var repositorio))
                _repositorios[typeof(R)] = repositorio = crear();
            // The cast holds because the entry for typeof(R) is only ever filled by a factory that
            // returns R.
            return (R)repositorio;
        }

        /// <summary>
        /// Every property goes through the dictionary on each read, so reading it twice yields the
        /// same instance.
        /// </summary>
        public IRepositorio<Actividad> ActividadRepositorio => Repositorio<Actividad>();
        /// <summary>
        /// The factory's return type is ArticuloRepositorio, so that concrete type is the key; the
        /// property then exposes it as IArticuloRepositorio.
        /// </summary>
        public IArticuloRepositorio ArticuloRepositorio => Repositorio(() => new ArticuloRepositorio(Contexto));
        /// <summary>
        /// ArticuloRepositorio.Obtener reads VAT types and their rates through its own include
        /// path, not through these two repositories.
        /// </summary>
        public IRepositorio<Iva> IvaRepositorio => Repositorio<Iva>();
        public IIvaTasaRepositorio IvaTasaRepositorio => Repositorio(() => new IvaTasaRepositorio(Contexto));
        public IRepositorio<CuentaContable> CuentaContableRepositorio => Repositorio<CuentaContable>();
        public IRepositorio<Seccion> SeccionRepositorio => Repositorio<Seccion>();
        public IRepositorio<Familia> FamiliaRepositorio => Repositorio<Familia>();
        public IRepositorio<Subfamilia> SubfamiliaRepositorio => Repositorio<Subfamilia>();
        public IRepositorio<Marcas> MarcasRepositorio => Repositorio<Marcas>();
        public IRepositorio<Colores> ColoresRepositorio => Repositorio<Colores>();
        public IRepositorio<Tallaje> TallajeRepositorio => Repositorio<Tallaje>();
        public IRepositorio<LTallaje> LTallajeRepositorio => Repositorio<LTallaje>();
        public IRepositorio<Embalaje> EmbalajeRepositorio => Repositorio<Embalaje>();
        /// <summary>
        /// Getting the same instance each time is what lets a second ActualizarDisponible before
        /// Save find a stock row that the first call created.
        /// </summary>
        public ILExistenciaRepositorio LExistenciaRepositorio => Repositorio(() => new LExistenciaRepositorio(Contexto));
        public IRepositorio<Lote> LoteRepositorio => Repositorio<Lote>();
        public ILoteDocsRepositorio LoteDocsRepositorio => Repositorio(() => new LoteDocsRepositorio(Contexto));
        public IRepositorio<Empresa> EmpresaRepositorio => Repositorio<Empresa>();
        public IRepositorio<Local> LocalRepositorio => Repositorio<Local>();
        /// <summary>
        /// Login and LoginFichaje query in SQL. GetHoraFichaje reads clock-in rows through the
        /// context directly, not through FichajeRepositorio.
        /// </summary>
        public IEmpleadoRepositorio EmpleadoRepositorio => Repositorio(() => new EmpleadoRepositorio(Contexto));
        public IRepositorio<Pais> PaisRepositorio => Repositorio<Pais>();
        public IRepositorio<Provincia> ProvinciaRepositorio => Repositorio<Provincia>();
        public IRepositorio<Zona> ZonaRepositorio => Repositorio<Zona>();
        public IRepositorio<Grupo> GrupoRepositorio => Repositorio<Grupo>();
        /// <summary>
        /// IntervencionRepositorio.NuevaIntervencion builds its own repositories for employees,
        /// customers, addresses and visit types instead of using these cached ones; both kinds
        /// share the one context.
        /// </summary>
        public IRepositorio<Cliente> ClienteRepositorio => Repositorio<Cliente>();
        public IRepositorio<Direccion> DireccionRepositorio => Repositorio<Direccion>();
        public IRepositorio<Obra> ObraRepositorio => Repositorio<Obra>();
        public IRepositorio<Proveedor> ProveedorRepositorio => Repositorio<Proveedor>();
        public IRepositorio<ArticuloProveedor> ArticuloProveedorRepositorio => Repositorio<ArticuloProveedor>();
        /// <summary>
        /// NuevaFacturaDirecta returns an invoice that the method itself does not insert, so it is
        /// saved only after an Insert followed by Save.
        /// </summary>
        public IFacturaClRepositorio FacturaClRepositorio => Repositorio(() => new FacturaClRepositorio(Contexto));
        public IRepositorio<AlbaranCl> AlbaranClRepositorio => Repositorio<AlbaranCl>();
        public IRepositorio<LAlbaranCl> LAlbaranClRepositorio => Repositorio<LAlbaranCl>();
        public IRepositorio<LImportes> LImportesRepositorio => Repositorio<LImportes>();
        public IRepositorio<LPresupuesto> LPresupuestoRepositorio => Repositorio<LPresupuesto>();
        public IRepositorio<Agenda> AgendaRepositorio => Repositorio<Agenda>();
        public IAgendaEmpleadoRepositorio AgendaEmpleadoRepositorio => Repositorio(() => new AgendaEmpleadoRepositorio(Contexto));
        public IRepositorio<LTarifa> LTarifaRepositorio => Repositorio<LTarifa>();
        public IRepositorio<Mesa> MesaRepositorio => Repositorio<Mesa>();
        public IRepositorio<Salon> SalonRepositorio => Repositorio<Salon>();
        public IIntervencionRepositorio IntervencionRepositorio => Repositorio(() => new IntervencionRepositorio(Contexto));
        public IRepositorio<IntTipo> IntTipoRepositorio => Repositorio<IntTipo>();
        public IRepositorio<IntModo> IntModoRepositorio => Repositorio<IntModo>();
        public IRepositorio<IntProgramacion> IntProgramacionRepositorio => Repositorio<IntProgramacion>();
        /// <summary>
        /// NuevaIntervencion takes the time option with the lowest Id from a separate
        /// Repositorio&lt;Int_TiempoA&gt;, loading the whole table to do so.
        /// </summary>
        public IRepositorio<Int_TiempoA> Int_TiempoARepositorio => Repositorio<Int_TiempoA>();
        /// <summary>
        /// GetByCliente picks the row with the highest Id, ordering in memory after the SQL load.
        /// </summary>
        public IBonoClienteRepositorio BonoClienteRepositorio => Repositorio(() => new BonoClienteRepositorio(Contexto));
        public IRepositorio<Reparacion> ReparacionRepositorio => Repositorio<Reparacion>();
        public IRepositorio<LReparacion> LReparacionRepositorio => Repositorio<LReparacion>();
        public IRepositorio<LPiezas> LPiezasRepositorio => Repositorio<LPiezas>();
        /// <summary>
        /// ObtenerPedidosPendientes filters in SQL with EXISTS over the order lines. Get on a plain
        /// repository, by contrast, loads the whole table before filtering.
        /// </summary>
        public IPedidoPrRepositorio PedidoPrRepositorio => Repositorio(() => new PedidoPrRepositorio(Contexto));
        public IRepositorio<LPedidoPr> LPedidoPrRepositorio => Repositorio<LPedidoPr>();
        public IRepositorio<AlbaranPr> AlbaranPrRepositorio => Repositorio<AlbaranPr>();
        public IRepositorio<LAlbaranPr> LAlbaranPrRepositorio => Repositorio<LAlbaranPr>();
        public IRepositorio<PedidoArticuloRecibir> PedidoArticuloRecibirRepositorio => Repositorio<PedidoArticuloRecibir>();
        public IRepositorio<Presupuesto> PresupuestoRepositorio => Repositorio<Presupuesto>();
        public IRepositorio<Cobro> CobroRepositorio => Repositorio<Cobro>();
        public IRepositorio<CobroDocumentos> CobroDocumentosRepositorio => Repositorio<CobroDocumentos>();
        public IRepositorio<FormaPago> FormaPagoRepositorio => Repositorio<FormaPago>();
        public IRepositorio<Pago> PagoRepositorio => Repositorio<Pago>();
        public IRepositorio<Reserva> ReservaRepositorio => Repositorio<Reserva>();
        public IRepositorio<LReserva> LReservaRepositorio => Repositorio<LReserva>();
        public IRepositorio<ArticuloColor> ArticuloColorRepositorio => Repositorio<ArticuloColor>();
        public IRepositorio<ArticuloCuentaContable> ArticuloCuentaContableRepositorio => Repositorio<ArticuloCuentaContable>();
        public IRepositorio<ArticuloEan> ArticuloEanRepositorio => Repositorio<ArticuloEan>();
        public IRepositorio<ArticuloEmbalaje> ArticuloEmbalajeRepositorio => Repositorio<ArticuloEmbalaje>();
        public IRepositorio<ArticuloMarca> ArticuloMarcaRepositorio => Repositorio<ArticuloMarca>();
        public IRepositorio<ArticuloMontaje> ArticuloMontajeRepositorio => Repositorio<ArticuloMontaje>();
        public IRepositorio<ArticuloTalla> ArticuloTallaRepositorio => Repositorio<ArticuloTalla>();
        public IRepositorio<ArticuloUbicacion> ArticuloUbicacionRepositorio => Repositorio<ArticuloUbicacion>();
        public IRepositorio<ArticuloUnidad> ArticuloUnidadRepositorio => Repositorio<ArticuloUnidad>();
        public IRepositorio<CaracteristicasGrupo> CaracteristicasGrupoRepositorio => Repositorio<CaracteristicasGrupo>();
        public IRepositorio<Comentarios> ComentariosRepositorio => Repositorio<Comentarios>();
        public IRepositorio<ComentariosGrupo> ComentariosGrupoRepositorio => Repositorio<ComentariosGrupo>();
        public IRepositorio<NotaTransporte> NotaTransporteRepositorio => Repositorio<NotaTransporte>();
        public IRepositorio<Regularizacion> RegularizacionRepositorio => Repositorio<Regularizacion>();
        public IRepositorio<LRegularizacion> LRegularizacionRepositorio => Repositorio<LRegularizacion>();
        public IRepositorio<Traspaso> TraspasoRepositorio => Repositorio<Traspaso>();
        public IRepositorio<LTraspaso> LTraspasoRepositorio => Repositorio<LTraspaso>();
        public IRepositorio<Tarifa> TarifaRepositorio => Repositorio<Tarifa>();
        public IRepositorio<TipoAusencia> TipoAusenciaRepositorio => Repositorio<TipoAusencia>();
        public IRepositorio<RegistroEmpresa> RegistroEmpresaRepositorio => Repositorio<RegistroEmpresa>();
        public IRepositorio<Divisa> DivisaRepositorio => Repositorio<Divisa>();
        public IRepositorio<FacturaPr> FacturaPrRepositorio => Repositorio<FacturaPr>();
        public IRepositorio<Gasto> GastoRepositorio => Repositorio<Gasto>();
        public IRepositorio<Inventario> InventarioRepositorio => Repositorio<Inventario>();
        public IRepositorio<GrupoPermisos> GruposPermisosRepositorio => Repositorio<GrupoPermisos>();
        /// <summary>
        /// A new property follows the same pattern: Repositorio&lt;T&gt;() for a plain entity, or a
        /// factory lambda for a specialised class, which is then keyed by that class.
        /// </summary>
        public IRepositorio<Fichaje> FichajeRepositorio => Repositorio<Fichaje>();
    }
}
