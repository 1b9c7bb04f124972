namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    /// <summary>The registration of the company that runs this installation.</summary>
    [Tabla("REGISTROEMPRESA", "REM")]
    public class RegistroEmpresa
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
