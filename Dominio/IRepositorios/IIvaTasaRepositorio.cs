/*
 * Adds a lookup that maps a decimal VAT rate to an integer id.
 */
namespace VeltaVik.GarlaTo.Dominio.IRepositorios
{
    using Entidades;

    public interface IIvaTasaRepositorio : IRepositorio<IvaTasa>
    {
        int ObtenerIdTasaIva(decimal tasa);
    }
}
