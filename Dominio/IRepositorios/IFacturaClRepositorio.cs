namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IFacturaClRepositorio : IRepositorio<FacturaCl>
    {
        /// <summary>A new unsaved invoice of this installation's local, dated now, open, with its empty delivery note.</summary>
        FacturaCl NuevaFacturaDirecta();

        /// <summary>The invoice with its seller, table, delivery notes, lines and their articles; null when there is none.</summary>
        FacturaCl Obtener(int id, int idLocal);
    }
}
