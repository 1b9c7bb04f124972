using VeltaVik.GarlaTo.Dominio;
using VeltaVik.GarlaTo.Dominio.Entidades;
using VeltaVik.GarlaTo.Dominio.Especificacion.Presupuestos;
using VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// Servicio que permite gestionar todas las operaciones sobre la entidad Presupuesto
    /// </summary>
    public class PresupuestoService : IPresupuestoService
    {
        private IUnitOfWork _context;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public PresupuestoService(IUnitOfWork context)
        {
            _context = context;
        }

        /// <summary>
        /// Upper-cases the filter and dispatches on its first character: "%" lists all, ".CODE"
        /// matches the Id, and any other text is looked for in the name of the employee (Creador).
        /// "*", "?", ";", a lone "." and an empty filter give null.
        /// </summary>
        public List<PresupuestoBusquedaRapidaDTO> BusquedaRapida(string filtro)
        {
            List<PresupuestoBusquedaRapidaDTO> presupuestosEncontrados = null;
            Specification<Presupuesto> especificacion = null;
            if (!string.IsNullOrEmpty(filtro))
            {
                filtro = filtro.ToUpper();
                string s = filtro.Substring(1);
                IQueryable<Presupuesto> resultado = null;
                switch (filtro[0])
                {
                    case '%':
                        resultado = _context.PresupuestoRepositorio.GetAll("Creador");
                        break;
                    case '.':
                        if (s != "")
                            especificacion = new CodigoIgualSpecification(s);
                        break;
                    case '*':
                        break;
                    case '?':
                        break;
                    case ';':
                        break;
                    default:
                        especificacion = new NombrePresupuestoContieneSpecification(filtro);
                        break;
                }
                if (especificacion != null)
                    resultado = _context.PresupuestoRepositorio.Get(especificacion.SatisfiedBy(), null, "Creador");
                if (resultado != null)
                {
                    presupuestosEncontrados = resultado.Select(p => new PresupuestoBusquedaRapidaDTO
                    {
                        Fecha = p.Fecha,
                        TotalBase = p.TotalBase,
                        Cuota = p.Importe - p.TotalBase,
                        Total = p.Importe,
                        Id = p.Id,
                        IdLocal = p.IdLocal,
                        Creador = p.Creador == null ? null : p.Creador.Sh
                    }).ToList();
                }
            }
            return presupuestosEncontrados;
        }

        /// <summary>
        /// Funcion que permite devolver una lista de todos los presupuestos
        /// </summary>
        /// <returns></returns>
        public List<Presupuesto> ObtenerTodos()
        {
            return _context.PresupuestoRepositorio.GetAll().ToList();
        }

        /// <summary>
        /// A new address is marked for shipping and as the default, and belongs to the customer's
        /// local.
        /// </summary>
        private Direccion CrearDireccion(DireccionDTO direccionDto, Cliente cli)
        {
            Direccion direccion = new Direccion();
            AsociarDatosDireccion(direccion, direccionDto);
            direccion.EsDeEnvio = "S";
            direccion.EsDeEnvioFcl = "S";
            direccion.EsDefecto = "S";
            direccion.IdLocalPropietario = cli.IdLocal;
            direccion.IdentificadorWeb = direccionDto.IdDireccionWeb;
            return direccion;
        }

        private void AsociarDatosDireccion(Direccion direccion, DireccionDTO direccionDto)
        {
            direccion.Dir = direccionDto.Domicilio;
            direccion.Poblacion = direccionDto.Poblacion;
            direccion.Cp = direccionDto.CodigoPostal;
            direccion.Telefono1 = direccionDto.Telefono;
            // A province code of 0 means the province is resolved by name. If no province has that
            // name, the address keeps no province.
            if (direccionDto.CodigoProvincia == 0)
            {                
                Provincia pro = _context.ProvinciaRepositorio.Get(p => p.Nombre == direccionDto.NombreProvincia).FirstOrDefault();
                if (pro != null)
                {
                    direccion.Provincia = pro;
                }
                else
                {
                    Pais pai = _context.PaisRepositorio.Get(p => p.Iso2 == direccionDto.PaisIso).FirstOrDefault();
                    if (pai != null)
                    {
                    }
                }
            }
            else
            {
                direccion.IdProvincia = direccionDto.CodigoProvincia;
            }
        }

        /// <summary>
        /// Función que permite añadir un pedido pasado por parámetro a una Base de Datos ya sea la ya existente en VELTAVIK o una nueva tenida en cuenta como la de la web.
        /// </summary>
        /// <param name="pedido"></param>
        /// <param name="conexionBd"></param>
        public bool AnadirPresupuesto(PresupuestoDTO pedido, bool importesConIva, string conexionBd = "")
        {
            // The connection string is replaced before any query, so every read and write below
            // uses the given database.
            if (!string.IsNullOrEmpty(conexionBd))
            {
                //Asignamos la cadena de conexión que se ha pasado como parámetro.
                _context.Contexto.Database.Connection.ConnectionString = conexionBd;
            }
            try
            {
                // DateTime.Parse uses the current culture, so the text must match its date format.
                DateTime fecha = DateTime.Parse(pedido.FechaTexto);
                // Each payment takes its own due date below. An empty payment list or an unparsable
                // date throws and ends in a false result.
                DateTime fechaVencimiento = DateTime.Parse(pedido.Cobros[0].FechaVencimientoTexto);

                //Obtenemos el cliente invocando al repositorio de Clientes por el identificador web del cliente que nos viene en el pedido.
                //Esto se debe a que un cliente puede estar dado de alta en el ERP y en la tienda web y obviamente el identificador web coincidirá.
                if (pedido.Cliente == null || pedido.Cliente.Nif == null)
                    return false;
                // Direcciones is loaded with the customer so the address lookups below can use
                // List.Find in memory.
                Cliente clienteBd = this._context.ClienteRepositorio.Get(c => c.IdentificadorWeb == pedido.Cliente.IdClienteWeb, null, "Direcciones").FirstOrDefault();
                
                int idDireccionEnvio;
                if (clienteBd == null) //Sino lo encuentra, da de alta en el sistema un cliente nuevo con los datos enviados.
                {
                    clienteBd = new Cliente
                    {
                        Nif = pedido.Cliente.Nif,
                        NombreComercial = pedido.Cliente.NombreComercial,
                        Nombre = pedido.Cliente.Nombre,
                        Direcciones = new List<Direccion>(),
                        Email = pedido.Cliente.Email,
                        IdentificadorWeb = pedido.Cliente.IdClienteWeb
                    };
                    Direccion dir = CrearDireccion(pedido.DireccionEnvio, clienteBd);
                    // The billing address is stored separately only when it has a web id and that
                    // id differs from the shipping one. In that case it is marked as not for
                    // shipping, and the shipping address stops being the default.
                    if (pedido.DireccionFacturacion.IdDireccionWeb != "" && pedido.DireccionFacturacion.IdDireccionWeb != pedido.DireccionEnvio.IdDireccionWeb)
                    {
                        //tenemos que guardar la dirección tambien.
                        Direccion dirFacturacion = CrearDireccion(pedido.DireccionFacturacion, clienteBd);
                        dirFacturacion.EsDeEnvio = "N";
                        dirFacturacion.EsDeEnvioFcl = "N";
                        dir.EsDefecto = "N";
                        clienteBd.Direcciones.Add(dir);
                        clienteBd.Direcciones.Add(dirFacturacion);
                    }
                    else
                    {
                        //Solo la dirección de envío
                        clienteBd.Direcciones.Add(dir);
                    }
                    
                    this._context.ClienteRepositorio.Insert(clienteBd);
                    // Saving inserts the customer with its addresses, which gives the shipping
                    // address the Id the quote refers to.
                    this._context.Save();
                    idDireccionEnvio = dir.Id;;
                } 
                else
                {
                    //Actualizamos la dirección de envío por si a caso ha cambiado algún dato
                    Direccion dirEnvioBd = clienteBd.Direcciones.Find(d => d.IdentificadorWeb == pedido.DireccionEnvio.IdDireccionWeb);
                    if(dirEnvioBd == null)
                        dirEnvioBd = CrearDireccion(pedido.DireccionEnvio, clienteBd);
                    
                    // Same rule as for a new customer. The addresses are looked up among those
                    // already loaded for the customer, by their web id.
                    if (pedido.DireccionFacturacion.IdDireccionWeb != "" && pedido.DireccionFacturacion.IdDireccionWeb != pedido.DireccionEnvio.IdDireccionWeb)
                    {
                        //tenemos que guardar la dirección tambien.
                        Direccion dirFacturacion = clienteBd.Direcciones.Find(d => d.IdentificadorWeb == pedido.DireccionFacturacion.IdDireccionWeb);
                        if (dirFacturacion == null)
                            dirFacturacion = CrearDireccion(pedido.DireccionFacturacion, clienteBd);
                    
                        dirFacturacion.EsDeEnvio = "N";
                        dirFacturacion.EsDeEnvioFcl = "N";
                        dirEnvioBd.EsDefecto = "N";
                        //En caso de que las direcciones sean nuevas, "guardamos" los datos de envío y facturacion.
                        if (dirEnvioBd.Id == 0)
                            clienteBd.Direcciones.Add(dirEnvioBd);
                        if (dirFacturacion.Id == 0)
                            clienteBd.Direcciones.Add(dirFacturacion);
                    }
                    else
                    {
                        //Solo la dirección de envío, si la dirección es nueva, guardamos estos datos
                        if (dirEnvioBd.Id == 0)
                            clienteBd.Direcciones.Add(dirEnvioBd);
                    }
                    if (dirEnvioBd.Id == 0) this._context.Save();
                    idDireccionEnvio = dirEnvioBd.Id;
                }
                //Generación del pedido de venta
                Presupuesto presupuestoBd = this._context.PresupuestoRepositorio.Get(p => p.IdPedidoWeb == pedido.IdPedidoWeb).FirstOrDefault();
                // Payments are stored only with a newly created quote, as a re-submitted order
                // already has them.
                bool presupuestoNuevo = presupuestoBd == null;
                //Si no existe lo creamos
                if (presupuestoNuevo)
                {
                    presupuestoBd = new Presupuesto()
                    {
                        IdCliente = clienteBd.Id,
                        IdLocalCliente = clienteBd.IdLocal,
                        IdDireccionEnvio = idDireccionEnvio,
                        IdPedidoWeb = pedido.IdPedidoWeb,
                        Fecha = fecha,
                        TotalBase = pedido.TotalBase,
                        TotalDto = pedido.TotalDto,
                        Importe = pedido.TotalPedido,
                        Portes = pedido.Portes,
                        Observaciones = pedido.Observaciones,
                        EsWeb = "S"
                    };
                    this._context.PresupuestoRepositorio.Insert(presupuestoBd);
                    // Saved before the lines are built, so the generated Id and IdLocal of the
                    // quote can be used as the lines' foreign key.
                    this._context.Save();

                    //Generación de las líneas de pedido
                    if(pedido.Lineas != null)
                    {
                        foreach (LineaPresupuestoDTO linea in pedido.Lineas)
                        {
                            LPresupuesto linped = new LPresupuesto
                            {
                                IdPresupuesto = presupuestoBd.Id,
                                IdLocal = presupuestoBd.IdLocal,
                                Cantidad = linea.Cantidad,
                                CantidadPendiente = linea.Cantidad,
                                Precio = importesConIva ? (Math.Round(linea.Precio / (1 + (linea.Iva / 100)), 2)) : (linea.Precio),
                                TasaIva = linea.Iva,
                                TasaDto = linea.TasaDto,   
                                Importe = importesConIva ? (Math.Round(linea.ImporteTotal / (1 + (linea.Iva / 100)), 2)) : (linea.ImporteTotal), 
                                IdArticulo = linea.IdArticulo,
                                IdTasaIva = this._context.IvaTasaRepositorio.ObtenerIdTasaIva(linea.Iva)
                            };
                            // Size, colour and season ids are copied only when positive. Otherwise
                            // the line keeps the entity's default.
                            if (linea.IdTallaje > 0)
                                linped.IdTallaje = linea.IdTallaje;
                            if (linea.IdLTallaje > 0)
                                linped.IdLTallaje = linea.IdLTallaje;
                            if (linea.IdColor > 0)
                                linped.IdColor = linea.IdColor;
                            if (linea.IdTemporada > 0)
                                linped.IdTemporada = linea.IdTemporada;
                            this._context.LPresupuestoRepositorio.Insert(linped);
                        }
                        // The lines are saved before the VAT breakdown that refers to the same
                        // quote is written.
                        this._context.Save();
                        GenerarLImportes(pedido.Lineas, presupuestoBd.Id, presupuestoBd.IdLocal, presupuestoBd.Fecha, importesConIva);
                    }
                    
                }

                if (presupuestoNuevo && pedido.Cobros != null)
                {
                    //Tabla Cobros, solo se guarda, no se realiza ninguna operación de entrega de cobro ni de vencimientos
                    foreach (CobroDTO c in pedido.Cobros)
                    {
                        Cobro cobro = new Cobro
                                          {
                                            IdCliente = clienteBd.Id,
                                            IdLocalCliente = clienteBd.IdLocal,
                                            FechaVencimiento = DateTime.Parse(c.FechaVencimientoTexto),
                                            Importe = c.Importe
                                          };
                        //Hace falta asociar la forma de pago como llave foránea al cobro
                        int tipoFormaPago;
                        // Convert.ToInt32 throws on text that is not numeric. The whole call then
                        // returns false, and the data saved earlier stays in place.
                        tipoFormaPago = Convert.ToInt32(c.TipoFormaPago);
                        // Payment methods are matched by their web type. If none matches, the
                        // payment is stored without a payment method or payment mode.
                        FormaPago fp = this._context.FormaPagoRepositorio.Get(f => f.TipoWeb == tipoFormaPago).FirstOrDefault();
                        if (fp != null)
                        {
                            cobro.IdFormaPago = fp.Id;
                            cobro.IdModoPago = fp.IdModoPagoDefecto;
                        }
                        
                        this._context.CobroRepositorio.Insert(cobro);
                        // Saved here so the payment has its generated Id before the document link
                        // that points to it is created.
                        this._context.Save();
                        CobroDocumentos cd = new CobroDocumentos
                                             {
                                                 Importe = cobro.Importe, 
                                                 IdCobro = cobro.Id, 
                                                 IdLocalCobro = cobro.IdLocal, 
                                                 TipoDocumento = 5, 
                                                 IdDocumento = cobro.IdCliente, 
                                                 IdLocalDocumento = cobro.IdLocalCliente
                                             };
                        this._context.CobroDocumentosRepositorio.Insert(cd);
                        this._context.Save();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is turned into false. Rows saved by earlier Save calls are not
                // undone.
                return false;
            }
        }

        private void GenerarLImportes(List<LineaPresupuestoDTO> lineas, int idPresupuesto, int idLocalPresupuesto, DateTime? fecha, bool importesConIva)
        {
            // One breakdown row per distinct VAT rate, with the line totals as the lines hold them
            // (net of VAT when importesConIva) summed as the base. For example, lines of 50 and 30
            // at 21% and 20 at 10% give two rows: 21 → 80 and 10 → 20.
            List<DesgloseIva> desgloseIva = lineas.GroupBy(l => l.Iva)
                                                 .Select(g => new DesgloseIva
                                                 {
                                                     TasaIva = g.Key,
                                                     TotalIva = g.Sum(x => importesConIva ? (Math.Round(x.ImporteTotal / (1 + (x.Iva / 100)), 2)) : (x.ImporteTotal))
                                                 }).ToList();
            foreach (DesgloseIva imp in desgloseIva)
            {
                LImportes limportes = new LImportes
                                          {
                                              Base = imp.TotalIva,
                                              TasaIva = imp.TasaIva,
                                              TasaDto = 0,
                                              FechaDocumento = fecha.GetValueOrDefault(),
                                              TipoDocumento = 6,
                                              TieneRecargo = "N",
                                              IdDocumento = idPresupuesto,
                                              IdLocalDocumento = idLocalPresupuesto,
                                              IdIva = _context.IvaTasaRepositorio.ObtenerIdTasaIva(imp.TasaIva)
                                          };
                this._context.LImportesRepositorio.Insert(limportes);
                this._context.Save();
            }
        }
        
        /// <summary>
        /// Permite obtener o setear el idLocal de Presupuesto
        /// </summary>
        public int IdLocalPresupuesto { get; set; }
    }
}
