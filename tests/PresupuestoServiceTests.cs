/*
 * Tests that the budget service turns a web order into stored rows: customer, shipping and billing
 * addresses, budget header, lines, VAT breakdown, payments and their document links. Pedido builds
 * one fixed order (id 500, three lines, two payments) and Direccion builds its addresses. Tablas
 * seeds the VAT rates, a payment method and a province that the conversion looks up. The second
 * argument of AnadirPresupuesto decides whether amounts are taken as including VAT and stored net.
 * Repeating the same order checks that nothing is duplicated, and the last test covers the quick
 * search that joins budgets to the employee who created them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class PresupuestoServiceTests
    {
        /// <summary>
        /// Every address shares town, postcode, phone and country; a code of 0 with a name
        /// exercises the lookup of the province by name.
        /// </summary>
        private static DireccionDTO Direccion(string idWeb, string domicilio, int codigoProvincia, string provincia = null) =>
            new DireccionDTO { IdDireccionWeb = idWeb, Domicilio = domicilio, Poblacion = "Toledo", CodigoPostal = "45001", Telefono = "600000000", CodigoProvincia = codigoProvincia, NombreProvincia = provincia, PaisIso = "ES" };

        /// <summary>
        /// FechaTexto and the due dates are day/month/year text, stored as 2026-02-03, 2026-02-10
        /// and 2026-03-10. The lines add up to 121 + 24.2 + 11 = 156.2 with VAT, equal to
        /// TotalPedido and to the payments 100 + 56.2.
        /// </summary>
        private static PresupuestoDTO Pedido(string idClienteWeb, DireccionDTO envio, DireccionDTO facturacion) => new PresupuestoDTO
        {
            IdPedidoWeb = 500,
            FechaTexto = "03/02/2026",
            Cliente = new ClienteDTO { IdClienteWeb = idClienteWeb, Nif = "B12345678", Nombre = "Ana Martín", NombreComercial = "Ana", Email = "ana@example.com" },
            DireccionEnvio = envio,
            DireccionFacturacion = facturacion,
            TotalBase = 130, TotalDto = 0, TotalPedido = 156.2m, Portes = 0, Observaciones = "Por la tarde",
            Lineas = new List<LineaPresupuestoDTO>
            {
                new LineaPresupuestoDTO { IdArticulo = 5, Cantidad = 2, Precio = 60.5m, Iva = 21, ImporteTotal = 121 },
                new LineaPresupuestoDTO { IdArticulo = 6, Cantidad = 1, Precio = 24.2m, Iva = 21, ImporteTotal = 24.2m },
                new LineaPresupuestoDTO { IdArticulo = 7, Cantidad = 1, Precio = 11, Iva = 10, ImporteTotal = 11, IdColor = 4 }
            },
            Cobros = new List<CobroDTO>
            {
                new CobroDTO { FechaVencimientoTexto = "10/02/2026", Importe = 100, TipoFormaPago = "3" },
                new CobroDTO { FechaVencimientoTexto = "10/03/2026", Importe = 56.2m, TipoFormaPago = "9" }
            }
        };

        /// <summary>
        /// VAT id 1 is 21% and id 2 is 10%. The payment method gets id 1, maps web type 3 and has
        /// default payment mode 7, and Madrid becomes province 1.
        /// </summary>
        private static void Tablas(BaseDatos bd)
        {
            bd.Ejecutar("INSERT INTO IVATASA (IVT_IDIVA, IVT_TASAIVA) VALUES (1, 21)");
            bd.Ejecutar("INSERT INTO IVATASA (IVT_IDIVA, IVT_TASAIVA) VALUES (2, 10)");
            bd.Ejecutar("INSERT INTO FORMAPAGO (FPA_NOMBRE, FPA_TIPOWEB, FPA_IDMODOPAGODEFECTO) VALUES ('Tarjeta', 3, 7)");
            bd.Ejecutar("INSERT INTO PROVINCIA (PRV_NOMBRE) VALUES ('Madrid')");
        }

        private static int Entero(BaseDatos bd, string sql, params object[] valores) => Convert.ToInt32(bd.Valor(sql, valores));

        [Fact]
        public void AnadirPresupuestoDeUnClienteNuevoGuardaClienteDireccionesPresupuestoYCobros()
        {
            using var bd = new BaseDatos();
            Tablas(bd);
            var pedido = Pedido("W1", Direccion("D1", "Calle Mayor 1", 0, "Madrid"), Direccion("D2", "Calle Ancha 2", 28));

            // true: the order's amounts are taken as including VAT.
            Assert.True(new PresupuestoService(bd.Nueva()).AnadirPresupuesto(pedido, true));

            // The new customer is found by the web id and NIF from the order.
            var idCliente = Entero(bd, "SELECT CLI_ID FROM CLIENTE WHERE CLI_IDENTIFICADORWEB = 'W1' AND CLI_NIF = 'B12345678'");
            // The shipping address is flagged for shipping and not as default, and its province
            // code 0 with the name 'Madrid' is resolved to province 1.
            var idEnvio = Entero(bd, "SELECT DIR_ID FROM DIRECCION WHERE DIR_IDENTIFICADORWEB = 'D1' AND DIR_IDPROPIETARIO = @p0 AND DIR_ESDEENVIO = 'S' AND DIR_ESDEFECTO = 'N' AND DIR_IDPROVINCIA = 1", idCliente);
            // The billing address is not marked for shipping and keeps the province code 28 it was
            // sent with.
            Assert.Equal(1, Entero(bd, "SELECT COUNT(*) FROM DIRECCION WHERE DIR_IDENTIFICADORWEB = 'D2' AND DIR_IDPROPIETARIO = @p0 AND DIR_ESDEENVIO = 'N' AND DIR_ESDEENVIOFCL = 'N' AND DIR_IDPROVINCIA = 28", idCliente));
            // The budget links the customer and shipping address, is marked as web, stores the
            // order total 156.2 and reads '03/02/2026' as 3 February.
            Assert.Equal(1, Entero(bd, "SELECT COUNT(*) FROM PRESUPUESTO WHERE PRE_IDPEDIDOWEB = 500 AND PRE_IDCLIENTE = @p0 AND PRE_IDDIRECCIONENVIO = @p1 AND PRE_ESWEB = 'S' AND PRE_IMPORTE = 156.2 AND PRE_FECHA = '2026-02-03'", idCliente, idEnvio));
            var idPresupuesto = Entero(bd, "SELECT PRE_ID FROM PRESUPUESTO");
            // Lines net of VAT: 121 and 24.2 at 21% are 100 and 20, 11 at 10% is 10.
            Assert.Equal("50|100|1;20|20|1;10|10|2", string.Join(";", new[] { 5, 6, 7 }.Select(a =>
                bd.Valor("SELECT CAST(LPR_PRECIO AS INTEGER) || '|' || CAST(LPR_IMPORTE AS INTEGER) || '|' || LPR_IDTASAIVA FROM LPRESUPUESTO WHERE LPR_IDARTICULO = @p0 AND LPR_IDPRESUPUESTO = @p1", a, idPresupuesto))));
            // The colour id sent on the third line is kept.
            Assert.Equal(4, Entero(bd, "SELECT LPR_IDCOLOR FROM LPRESUPUESTO WHERE LPR_IDARTICULO = 7"));
            // The VAT breakdown sums what the lines hold.
            Assert.Equal(120m, (decimal)bd.Valor("SELECT LIM_BASE FROM LIMPORTES WHERE LIM_TASAIVA = 21 AND LIM_TIPODOCUMENTO = 6 AND LIM_IDIVA = 1 AND LIM_IDDOCUMENTO = @p0", idPresupuesto));
            Assert.Equal(10m, (decimal)bd.Valor("SELECT LIM_BASE FROM LIMPORTES WHERE LIM_TASAIVA = 10 AND LIM_TIPODOCUMENTO = 6 AND LIM_IDIVA = 2 AND LIM_IDDOCUMENTO = @p0", idPresupuesto));
            // Each payment keeps its own due date; only the known web type gets a payment method.
            Assert.Equal(1, Entero(bd, "SELECT COUNT(*) FROM COBRO WHERE COB_IMPORTE = 100 AND COB_FECHAVENCIMIENTO = '2026-02-10' AND COB_IDFORMAPAGO = 1 AND COB_IDMODOPAGO = 7 AND COB_IDCLIENTE = @p0", idCliente));
            // Type '9' matches no method, so the payment is stored with method 0.
            Assert.Equal(1, Entero(bd, "SELECT COUNT(*) FROM COBRO WHERE COB_IMPORTE = 56.2 AND COB_FECHAVENCIMIENTO = '2026-03-10' AND COB_IDFORMAPAGO = 0"));
            // Each of the two payments has a COBRODOCUMENTOS row of type 5 for the same amount,
            // whose document id is the customer's id.
            Assert.Equal(2, Entero(bd, "SELECT COUNT(*) FROM COBRODOCUMENTOS D JOIN COBRO C ON C.COB_ID = D.CDO_IDCOBRO AND C.COB_IDLOCAL = D.CDO_IDLOCALCOBRO AND C.COB_IMPORTE = D.CDO_IMPORTE WHERE D.CDO_TIPODOCUMENTO = 5 AND D.CDO_IDDOCUMENTO = @p0", idCliente));

            // The same order again, through another unit of work: the customer is found by its web
            // id and the budget by the order's, so nothing of them, nor its payments, is stored twice.
            Assert.True(new PresupuestoService(bd.Nueva()).AnadirPresupuesto(Pedido("W1", Direccion("D1", "Calle Mayor 1", 0, "Madrid"), Direccion("D2", "Calle Ancha 2", 28)), true));
            // In order: 1 customer, 2 addresses, 1 budget, 3 lines, 2 VAT rows, 2 payments and 2
            // links, the same as after the first call.
            Assert.Equal("1 2 1 3 2 2 2", string.Join(" ", new[] { "CLIENTE", "DIRECCION", "PRESUPUESTO", "LPRESUPUESTO", "LIMPORTES", "COBRO", "COBRODOCUMENTOS" }.Select(t => Entero(bd, "SELECT COUNT(*) FROM " + t))));
        }

        [Fact]
        public void AnadirPresupuestoDeUnClienteConocidoLeAnadeLaDireccionQueFalta()
        {
            using var bd = new BaseDatos();
            Tablas(bd);
            // An existing customer 40 with web id W9 already owns the address with web id D5.
            bd.Ejecutar("INSERT INTO CLIENTE (CLI_ID, CLI_IDLOCAL, CLI_NOMBRE, CLI_NIF, CLI_IDENTIFICADORWEB) VALUES (40, 1, 'Ana Martín', 'B12345678', 'W9')");
            bd.Ejecutar("INSERT INTO DIRECCION (DIR_IDLOCAL, DIR_IDPROPIETARIO, DIR_IDLOCALPROPIETARIO, DIR_DIRECCION, DIR_IDENTIFICADORWEB) VALUES (1, 40, 1, 'Calle Ancha 2', 'D5')");
            // The order bills to the known D5 and ships to the new D6.
            var pedido = Pedido("W9", Direccion("D6", "Calle Nueva 6", 28), Direccion("D5", "Calle Ancha 2", 28));

            // false: the amounts are stored as sent.
            Assert.True(new PresupuestoService(bd.Nueva()).AnadirPresupuesto(pedido, false));

            // No customer is added; the one with web id W9 is reused.
            Assert.Equal(1, Entero(bd, "SELECT COUNT(*) FROM CLIENTE"));
            // Only D6 is added to the customer; D5 is matched by its web id.
            Assert.Equal(2, Entero(bd, "SELECT COUNT(*) FROM DIRECCION WHERE DIR_IDPROPIETARIO = 40 AND DIR_IDLOCALPROPIETARIO = 1"));
            var idEnvio = Entero(bd, "SELECT DIR_ID FROM DIRECCION WHERE DIR_IDENTIFICADORWEB = 'D6' AND DIR_DIRECCION = 'Calle Nueva 6' AND DIR_ESDEFECTO = 'N'");
            // The budget ships to the newly added address.
            Assert.Equal(idEnvio, Entero(bd, "SELECT PRE_IDDIRECCIONENVIO FROM PRESUPUESTO WHERE PRE_IDCLIENTE = 40 AND PRE_IDLOCALCLIENTE = 1"));
            // Without importesConIva the amounts stay as sent.
            Assert.Equal(145.2m, (decimal)bd.Valor("SELECT LIM_BASE FROM LIMPORTES WHERE LIM_TASAIVA = 21"));
            Assert.Equal(121m, (decimal)bd.Valor("SELECT LPR_IMPORTE FROM LPRESUPUESTO WHERE LPR_IDARTICULO = 5"));
        }

        [Fact]
        public void AnadirPresupuestoSinClienteOSinNifDevuelveFalseYNoGuardaNada()
        {
            using var bd = new BaseDatos();
            Tablas(bd);
            var servicio = new PresupuestoService(bd.Nueva());
            // Both orders are otherwise valid; one lacks the customer and the other only its NIF.
            var sinCliente = Pedido("W1", Direccion("D1", "Calle Mayor 1", 28), Direccion("D1", "Calle Mayor 1", 28));
            sinCliente.Cliente = null;
            var sinNif = Pedido("W1", Direccion("D1", "Calle Mayor 1", 28), Direccion("D1", "Calle Mayor 1", 28));
            sinNif.Cliente.Nif = null;

            // Either omission makes AnadirPresupuesto return false, and no table gets a row.
            Assert.False(servicio.AnadirPresupuesto(sinCliente, true));
            Assert.False(servicio.AnadirPresupuesto(sinNif, true));
            Assert.Equal("0 0 0 0 0", string.Join(" ", new[] { "CLIENTE", "DIRECCION", "PRESUPUESTO", "LPRESUPUESTO", "COBRO" }.Select(t => Entero(bd, "SELECT COUNT(*) FROM " + t))));
        }

        [Fact]
        public void BusquedaRapidaBuscaPorElNombreDelEmpleado()
        {
            using var bd = new BaseDatos();
            // The employees get ids 1 and 2 in insertion order.
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_NOMBRE, EMP_SH) VALUES ('Lucía Gómez', 'LG')");
            bd.Ejecutar("INSERT INTO EMPLEADO (EMP_NOMBRE, EMP_SH) VALUES ('Pedro Ruiz', 'PR')");
            // Creators 1, 2 and 0, where 0 has no employee; the base is the amount without 21%
            // VAT, so 60.5 gives 50.
            foreach (var (creador, importe) in new[] { (1, 121m), (2, 60.5m), (0, 10m) })
                bd.Ejecutar("INSERT INTO PRESUPUESTO (PRE_IDCREADOR, PRE_TOTALBASE, PRE_IMPORTE, PRE_FECHA) VALUES (@p0, @p1, @p2, '2026-02-03')", creador, importe / 1.21m, importe);
            var servicio = new PresupuestoService(bd.Nueva());

            // Creator shows the employee's short code, and null for creator 0.
            Assert.Equal(new[] { "LG", "PR", null }, servicio.BusquedaRapida("%").OrderBy(p => p.Id).Select(p => p.Creador));
            var segundo = servicio.BusquedaRapida(".2").Single();
            // '.2' finds budget 2 in local 1; the quota is total minus base: 60.5 - 50 = 10.5.
            Assert.Equal((2, 1, 60.5m, 10.5m, new DateTime(2026, 2, 3)), (segundo.Id, segundo.IdLocal, segundo.Total, segundo.Cuota, segundo.Fecha.Value));
            // Lower-case text matches the creator's name, finding budget 1.
            Assert.Equal(1, servicio.BusquedaRapida("lucía").Single().Id);
            // A filter that matches nothing gives an empty list, while the refused filters below
            // give null.
            Assert.Empty(servicio.BusquedaRapida("zz"));
            foreach (var filtro in new[] { "", "*", "?", ";", "." })
                Assert.Null(servicio.BusquedaRapida(filtro));
        }
    }
}
