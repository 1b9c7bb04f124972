/*
 * Builds a new, unsaved customer invoice with one empty delivery note attached. Also loads a
 * stored invoice by key, together with its seller, its site and the articles of its note lines.
 */
namespace VeltaVik.GarlaTo.Dominio.Repository
{
    using System;
    using System.Linq;
    using Dapper;
    using Entidades;
    using IRepositorios;

    public class FacturaClRepositorio : Repositorio<FacturaCl>, IFacturaClRepositorio
    {
        public FacturaClRepositorio(Contexto contexto)
            : base(contexto)
        {
        }

        public FacturaCl NuevaFacturaDirecta()
        {
            // IdLocalOrigen is read from INSTALACION's INS_IDLOCAL on every call.
            var facturaCl = new FacturaCl
            {
                Fecha = DateTime.Now,
                IdLocalOrigen = Contexto.Conexion.ExecuteScalar<int>("SELECT INS_IDLOCAL FROM INSTALACION"),
                EstaCerrado = "N"
            };
            // The delivery note takes the invoice's Fecha, so both carry the same timestamp.
            facturaCl.ListaAlbaranCl.Add(new AlbaranCl { Fecha = facturaCl.Fecha });
            return facturaCl;
        }

        public FacturaCl Obtener(int id, int idLocal)
        {
            // The nested path loads each delivery note, the note's lines and each line's article.
            return Consultar("FCL_ID = @id AND FCL_IDLOCAL = @idLocal", new { id, idLocal },
                "Vendedor, Obra, ListaAlbaranCl.ListaLAlbaranCl.Articulo").FirstOrDefault();
        }
    }
}
