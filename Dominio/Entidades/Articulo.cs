namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>An article of the catalogue: what is sold, bought and kept in stock.</summary>
    [Tabla("ARTICULO", "ART")]
    public class Articulo
    {
        public int Id { get; set; }
        public int CodArticulo { get; set; }
        public string CodigoEan { get; set; }
        public string Modelo { get; set; }
        public string Descripcion { get; set; }
        public int Color { get; set; }
        public string NombreFoto { get; set; }
        public decimal Pvp { get; set; }
        public string EsCocina { get; set; } = "N";
        public string ControlLotes { get; set; } = "N";
        public string EsDeStock { get; set; } = "N";
        public int IdComentarios_Grupo { get; set; }
        public int IdSeccion { get; set; }
        public int IdFamilia { get; set; }
        public int? IdSubfamilia { get; set; }
        public int IdMarca { get; set; }
        public int IdProveedor { get; set; }
        public int IdIva { get; set; }
        public Iva Iva { get; set; }
        public string ObservacionesWeb { get; set; }
        public string EstaEnDesuso { get; set; } = "N";
        public string EsWeb { get; set; } = "N";
        public decimal PvpWeb { get; set; }
        public decimal Pvp2Web { get; set; }
        public decimal Pvp3Web { get; set; }
        public DateTime? FechaAlta { get; set; }
        public DateTime? FechaModificacion { get; set; }
        public Seccion Seccion { get; set; }
        public Familia Familia { get; set; }
        public Subfamilia Subfamilia { get; set; }
        public Marcas Marca { get; set; }
        public Proveedor Proveedor { get; set; }
        public bool SiEsDeStock => EsDeStock == "S";
        public bool PuedeControlLotes => ControlLotes == "S";
        public string DescripcionVisualizacion => string.IsNullOrEmpty(Descripcion) ? Modelo : Descripcion;
    }
}
