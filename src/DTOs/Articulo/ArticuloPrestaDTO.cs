/*
 * Carries one article's catalogue data as settable properties with no behavior. It holds
 * classification ids and names, codes and descriptions, web flags and prices, packaging,
 * dimensions, weight and stock. IdLtallaje and IdColor are nullable, so a missing value is null.
 * Every other id defaults to zero when unset.
 */
using System;


namespace VeltaVik.GarlaTo.Servicios.DTOs.Articulo
{
    public class ArticuloPrestaDTO
    {

        /// <summary>
        /// Id Articulo 
        /// </summary>
        public int IdArticulo { get; set; }

        // Seccion                           
        public int IdSeccion { get; set; }


        // Ltallaje
        public Nullable<int> IdLtallaje { get; set; }


        // Color
        public Nullable<int> IdColor { get; set; }


        public string Seccion { get; set; }

        // Familia                           
        public int IdFamilia { get; set; }


        public string Familia { get; set; }

        // Subfamilia                       
        public int IdSubfamilia { get; set; }


        public string Subfamilia { get; set; }

        // Marca                             
        public int IdMarca { get; set; }


        // Proveedor              
        public int IdProveedor { get; set; }


        /// <summary>
        /// CodArticulo is a string here but an int in ArticuloBusquedaRapidaDTO, so copying between
        /// the two classes needs a conversion.
        /// </summary>
        public string CodArticulo { get; set; }

        public string CodEan { get; set; }

        public string Modelo { get; set; }

        public string Descripcion { get; set; }

        public string ObservacionesWeb { get; set; }

        public bool EstaEnDesuso { get; set; }

        public bool EsWeb { get; set; }

        public string NombreFoto { get; set; }

        public decimal TasaIva { get; set; }

        public decimal PvpWeb { get; set; }

        /// <summary>
        /// Each web price is stored both with and without VAT, next to TasaIva, and none of these
        /// is derived from another here, so they only agree if the code filling them keeps them in
        /// step.
        /// </summary>
        public decimal PvpWebSinIva { get; set; }

        public decimal PvpWeb2 { get; set; }

        public decimal PvpWeb2SinIva { get; set; }

        public decimal PvpWeb3 { get; set; }

        public decimal PvpWeb3SinIva { get; set; }

        public DateTime fechaAlta { get; set; }

        public DateTime fechaModificacion { get; set; }

        public int IdEmbalaje { get; set; }

        public string Embalaje { get; set; }

        public decimal Peso { get; set; }

        public decimal Largo { get; set; }

        public decimal Ancho { get; set; }

        public decimal Alto { get; set; }

        public decimal Stock { get; set; }

    }
}
