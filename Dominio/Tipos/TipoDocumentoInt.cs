namespace VeltaVik.GarlaTo.Dominio.Tipos
{
    /// <summary>The document a visit row stands for, as stored in ITV_TIPODOCUMENTO.</summary>
    public enum TipoDocumentoInt
    {
        Intervenciones = 1
    }
}
