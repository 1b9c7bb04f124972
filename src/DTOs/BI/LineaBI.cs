/*
 * One flat row for the BI views. It gives the sale's descriptive data as text: company, origin
 * local, agent, customer and address, zones, activity, group, the article's section, family,
 * subfamily, brand, size and colour. These are followed by the Lac, Acl and Fcl quantity, discount
 * and amount fields and their two dates.
 */
using System;

namespace VeltaVik.GarlaTo.Servicios.DTOs.BI
{
    public class LineaBI
    {
        public string Empresa { get; set; }
        public string LocalOrigen { get; set; }
        public string Agente { get; set; }
        public string Cliente { get; set; }
        public string Direccion { get; set; }
        public string Cp { get; set; }
        public string DirPoblacion { get; set; }
        public string Provincia { get; set; }
        public string ZonaDireccion { get; set; }
        public string ZonaCliente { get; set; }
        public string Actividad { get; set; }
        public string Grupo { get; set; }
        public int CodArticulo { get; set; }
        public string Descripcion { get; set; }
        public string Seccion { get; set; }
        public string Familia { get; set; }
        public string Subfamilia { get; set; }
        public string Marca { get; set; }
        public string Talla { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// The quantity and the discount rates are double while LacImporte is decimal, so
        /// arithmetic mixing them needs an explicit conversion.
        /// </summary>
        public double LacCantidad { get; set; }
        public double LacTasaDto { get; set; }
        public decimal LacImporte { get; set; }
        public double AclTasaDto { get; set; }
        public double FclTasaDto { get; set; }
        public DateTime FechaAcl { get; set; }
        public DateTime FechaFcl { get; set; }
    }
}
