/*
 * Checks which comments and comment groups the services return for an article's group. It also
 * checks that a connection string passed to one call moves the unit of work to that database for
 * later calls too.
 */
using System.Linq;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    /// <summary>Comments for an article's group and the comment groups, and a call that reads another database.</summary>
    public class ComentariosTests
    {
        [Fact]
        public void ComentariosDelGrupoYDelGeneralTrasElTeclado()
        {
            using var bd = new BaseDatos();
            // Group 1 is the only general one, and each of the three groups gets one comment.
            bd.Ejecutar("INSERT INTO COMENTARIOS_GRUPO (CGP_NOMBRE, CGP_ESGENERAL) VALUES ('General', 'S')");
            bd.Ejecutar("INSERT INTO COMENTARIOS_GRUPO (CGP_NOMBRE, CGP_ESGENERAL) VALUES ('Bebidas', 'N')");
            bd.Ejecutar("INSERT INTO COMENTARIOS_GRUPO (CGP_NOMBRE, CGP_ESGENERAL) VALUES ('Postres', 'N')");
            foreach (var (grupo, nombre) in new[] { (1, "Para llevar"), (2, "Sin hielo"), (3, "Sin azúcar") })
                bd.Ejecutar("INSERT INTO COMENTARIOS (COM_IDGRUPO, COM_NOMBRE) VALUES (@p0, @p1)", grupo, nombre);

            using var uow = bd.Nueva();
            var comentarios = new ComentariosService(uow).ObtenerComentarios(2);
            // An entry named TECLADO comes first, followed by group 2's comment and the general
            // group's; Postres' comment is left out.
            Assert.Equal("TECLADO", comentarios[0].Nombre);
            Assert.Equal(new[] { "Para llevar", "Sin hielo" }, comentarios.Skip(1).Select(c => c.Nombre).OrderBy(n => n));

            var grupos = new ComentariosGrupoService(uow);
            Assert.Equal(new[] { 1, 2 }, grupos.ObtenerGruposArticulos(2).Select(g => g.Id).OrderBy(i => i));
            // Group 0 matches no group of its own, so only the general group comes back.
            Assert.Equal(new[] { 1 }, grupos.ObtenerGruposArticulos(0).Select(g => g.Id));
        }

        [Fact]
        public void UnaConexionDadaCambiaLaBaseQueSeLee()
        {
            using var primera = new BaseDatos();
            using var segunda = new BaseDatos();
            primera.Ejecutar("INSERT INTO COMENTARIOS_GRUPO (CGP_NOMBRE) VALUES ('Uno')");
            segunda.Ejecutar("INSERT INTO COMENTARIOS_GRUPO (CGP_NOMBRE) VALUES ('Otro')");
            segunda.Ejecutar("INSERT INTO TALLAJE (TAL_NOMBRE) VALUES ('Calzado')");
            segunda.Ejecutar("INSERT INTO LTALLAJE (LTA_IDTALLAJE, LTA_NOMBRE) VALUES (1, '42')");
            segunda.Ejecutar("INSERT INTO COMENTARIOS (COM_IDGRUPO, COM_NOMBRE) VALUES (1, 'Sin sal')");

            using var uow = primera.Nueva();
            var grupos = new ComentariosGrupoService(uow);
            Assert.Equal("Uno", grupos.ObtenerTodos().Single().Nombre);
            // The same service reads the second database when given its connection string.
            Assert.Equal("Otro", grupos.ObtenerTodos(segunda.Cadena).Single().Nombre);

            using var otra = primera.Nueva();
            // A unit of work opened on the first database, given the second one's string, reads
            // the sizing and its one size from the second.
            var tallaje = new TallajeService(otra).ObtenerTodos(segunda.Cadena).Single();
            Assert.Equal(("Calzado", "42"), (tallaje.Nombre, tallaje.ListaTallas.Single().Nombre));
            // The switch stays on the unit of work; with no general group only the group's own comments come.
            Assert.Equal(new[] { "TECLADO", "Sin sal" }, new ComentariosService(otra).ObtenerComentarios(1).Select(c => c.Nombre));
        }
    }
}
