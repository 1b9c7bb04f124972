namespace VeltaVik.GarlaTo.Dominio.Tipos
{
    /// <summary>The document a VAT breakdown row (LImportes) belongs to, as stored in LIM_TIPODOCUMENTO.</summary>
    public enum TipoDocumentoLImportes
    {
        FacturasCl = 1,
        AlbaranesCl = 2
    }
}
