namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>A customer delivery note, with its lines.</summary>
    [Tabla("ALBARANCL", "ACL", ConIdLocal = true)]
    public class AlbaranCl
    {
        public int Id { get; set; }
        public int IdLocal { get; set; }
        public int IdFacturaCl { get; set; }
        public int IdLocalFacturaCl { get; set; }
        public DateTime? Fecha { get; set; }
        public int IdCliente { get; set; }
        public int IdLocalCliente { get; set; }
        public int IdObra { get; set; }
        public int IdLocalObra { get; set; }
        public Obra Obra { get; set; }
        public decimal TasaDto { get; set; }
        public decimal TotalBase { get; set; }
        public decimal TotalCuota { get; set; }
        public decimal Importe { get; set; }
        [Clave("IdAlbaranCl", "IdLocal")]
        public List<LAlbaranCl> ListaLAlbaranCl { get; set; } = new List<LAlbaranCl>();
        public int IdCreador { get; set; }
        public Empleado Creador { get; set; }
    }
}
