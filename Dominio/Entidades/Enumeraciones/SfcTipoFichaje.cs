namespace VeltaVik.GarlaTo.Dominio.Entidades.Enumeraciones
{
    /// <summary>The kind of a punch, as stored in Fichaje.Tipo.</summary>
    public enum SfcTipoFichaje
    {
        Entrada = 0,
        Salida = 1
    }
}
