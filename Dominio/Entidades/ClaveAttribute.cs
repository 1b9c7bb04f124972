namespace VeltaVik.GarlaTo.Dominio.Entidades
{
    using System;

    /// <summary>
    /// Names the foreign key properties of a navigation where they differ from the convention:
    /// on a reference, the properties of this entity (Vendedor: IdVendedor); on a collection, the
    /// properties of the child (ListaAlbaranCl: IdFacturaCl, IdLocalFacturaCl).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClaveAttribute : Attribute
    {
        public ClaveAttribute(params string[] propiedades)
        {
            Propiedades = propiedades;
        }

        public string[] Propiedades { get; }
    }
}
