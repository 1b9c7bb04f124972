/*
 * A customer group: just an Id and a name.
 */
namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>A group of customers.</summary>
    [Tabla("GRUPO", "GRP")]
    public class Grupo
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
