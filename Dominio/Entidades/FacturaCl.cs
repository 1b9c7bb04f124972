namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Linq;
    using Tipos;

    /// <summary>A customer invoice; a table order is an invoice with one delivery note.</summary>
    [Tabla("FACTURACL", "FCL", ConIdLocal = true)]
    public class FacturaCl
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public DateTime? Fecha { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public Cliente Cliente { get; set; }
        public int IdDireccionEnvio { get; set; }
        public int IdVendedor { get; set; }
        public Empleado Vendedor { get; set; }
        public int IdObra { get; set; }
        public int IdLocalObra { get; set; }
        public Obra Obra { get; set; }
        public int IdLocalOrigen { get; set; }
        public decimal TasaDto { get; set; }
        public decimal TotalBase { get; set; }
        public decimal TotalCuota { get; set; }
        public decimal Importe { get; set; }
        public string EstaCerrado { get; set; } = "N";
        public List<AlbaranCl> ListaAlbaranCl { get; set; } = new List<AlbaranCl>();

        private List<LImportes> _listaLImportes = new List<LImportes>();

        /// <summary>The VAT breakdown of the invoice, one row per rate; rows not stored yet take the invoice's key.</summary>
        [NotMapped]
        public List<LImportes> ListaLImportes
        {
            get { return LImportes.DelDocumento(_listaLImportes, Id, IdLocal); }
            set { _listaLImportes = value; }
        }

        /// <summary>The stored closed flag (EstaCerrado S/N) as a bool.</summary>
        [NotMapped]
        public bool SiEstaCerrado
        {
            get { return EstaCerrado == "S"; }
            set { EstaCerrado = value ? "S" : "N"; }
        }

        /// <summary>
        /// Appends a line of the article to the order's delivery note, at the rate's price (the
        /// article's Pvp when there is no rate) and the article's current VAT rate, and adds its
        /// amount to the totals and VAT rows of the invoice and of the delivery note.
        /// </summary>
        public LAlbaranCl AddArticulo(Articulo articulo, Empleado vendedor, LTarifa tarifa, decimal cantidad)
        {
            var ivaTasa = articulo.Iva == null ? null : articulo.Iva.ListaIvaTasa.OrderBy(t => t.Id).LastOrDefault();
            var linea = NuevaLinea(articulo.Id, vendedor);
            linea.Articulo = articulo;
            linea.Concepto = "";
            linea.Cantidad = cantidad;
            linea.Precio = tarifa != null ? tarifa.Pvp : articulo.Pvp;
            linea.IvaTasa = ivaTasa;
            linea.IdIvaTasa = ivaTasa != null ? ivaTasa.Id : 0;
            linea.TasaIva = ivaTasa != null ? ivaTasa.TasaIva : 0;
            linea.Importe = Math.Round(cantidad * linea.Precio, 2);
            Sumar(linea.Importe, linea);
            return linea;
        }

        /// <summary>Appends a comment line about the article, with no amounts; totals stay as they are.</summary>
        public LAlbaranCl AddComentario(string comentario, int idArticulo, Empleado vendedor)
        {
            var linea = NuevaLinea(idArticulo, vendedor);
            linea.Concepto = comentario;
            linea.EsLineaComentario = "S";
            return linea;
        }

        /// <summary>
        /// Takes the line out of the delivery note and its amount off the totals and VAT rows; the
        /// other lines keep their numbers. Returns the instance removed.
        /// </summary>
        public LAlbaranCl DelLinea(LAlbaranCl linea)
        {
            var lineas = Albaran().ListaLAlbaranCl;
            var borrada = lineas.Find(l => l.Id == linea.Id && l.IdLocal == linea.IdLocal) ?? linea;
            lineas.Remove(borrada);
            Sumar(-borrada.Importe, borrada);
            return borrada;
        }

        public void CambiarVendedor(Empleado vendedor)
        {
            Vendedor = vendedor;
            IdVendedor = vendedor != null ? vendedor.Id : 0;
        }

        /// <summary>Sets the table (or site) of the invoice and of its delivery note.</summary>
        public void CambiarObra(Obra obra)
        {
            var albaranCl = Albaran();
            Obra = albaranCl.Obra = obra;
            IdObra = albaranCl.IdObra = obra.Id;
            IdLocalObra = albaranCl.IdLocalObra = obra.IdLocal;
        }

        /// <summary>The order's one delivery note, created with the invoice's data when missing.</summary>
        private AlbaranCl Albaran()
        {
            if (ListaAlbaranCl.Count == 0)
                ListaAlbaranCl.Add(new AlbaranCl
                {
                    Fecha = Fecha, IdCliente = IdCliente, IdLocalCliente = IdLocalCliente,
                    IdObra = IdObra, IdLocalObra = IdLocalObra, Obra = Obra
                });
            return ListaAlbaranCl[0];
        }

        private LAlbaranCl NuevaLinea(int idArticulo, Empleado vendedor)
        {
            var lineas = Albaran().ListaLAlbaranCl;
            var linea = new LAlbaranCl
            {
                Linea = lineas.Count == 0 ? 1 : lineas.Max(l => l.Linea) + 1,
                IdArticulo = idArticulo,
                IdLocalOrigen = IdLocalOrigen,
                IdVendedor = vendedor != null ? vendedor.Id : 0
            };
            lineas.Add(linea);
            return linea;
        }

        /// <summary>Adds an amount at the line's VAT rate to the invoice and to its delivery note.</summary>
        private void Sumar(decimal importe, LAlbaranCl linea)
        {
            var albaranCl = Albaran();
            TotalBase += importe;
            TotalCuota += LImportes.Sumar(ListaLImportes, importe, linea, TipoDocumentoLImportes.FacturasCl, Fecha);
            Importe = TotalBase + TotalCuota;
            albaranCl.TotalBase += importe;
            albaranCl.TotalCuota += LImportes.Sumar(albaranCl.ListaLImportes, importe, linea, TipoDocumentoLImportes.AlbaranesCl, albaranCl.Fecha);
            albaranCl.Importe = albaranCl.TotalBase + albaranCl.TotalCuota;
        }
    }
}
