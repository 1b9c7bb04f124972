namespace VeltaVik.GarlaTo.Servicios.DTOs.Presupuesto
{
    /// <summary>
    /// An address of a web order; IdDireccionWeb is the shop's id for it. A CodigoProvincia of 0
    /// means the province is given by NombreProvincia.
    /// </summary>
    public class DireccionDTO
    {
        public string IdDireccionWeb { get; set; }
        public string Domicilio { get; set; }
        public string Poblacion { get; set; }
        public string CodigoPostal { get; set; }
        public string Telefono { get; set; }
        public int CodigoProvincia { get; set; }
        public string NombreProvincia { get; set; }
        public string PaisIso { get; set; }
    }
}
