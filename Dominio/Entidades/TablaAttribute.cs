namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>
    /// Maps an entity to its table. Its columns are the prefix, an underscore and the property's
    /// name in upper case (FCL_ID, FCL_IDLOCAL), unless [Column] names another. ConIdLocal: the key is Id plus IdLocal, with
    /// IdLocal supplied by the database when an insert leaves it 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TablaAttribute : Attribute
    {
        public TablaAttribute(string nombre, string prefijo)
        {
            Nombre = nombre;
            Prefijo = prefijo;
        }

        public string Nombre { get; }
        public string Prefijo { get; }
        public bool ConIdLocal { get; set; }
    }
}
