/*
 * Checks that the printer service reports the print queues defined on the machine. It adds two
 * queues with lpadmin, using names made unique by a GUID fragment, and expects both names in the
 * service's list. It then deletes the queues in a finally block, so they are removed even when an
 * assertion fails.
 */
using System;
using System.Diagnostics;
using VeltaVik.GarlaTo.Servicios;
using Xunit;

namespace VeltaVik.GarlaTo.Tests
{
    public class ImpresoraServiceTests
    {
        /// <summary>
        /// Runs lpadmin with the given arguments and waits for it. The test fails unless lpadmin
        /// exits with 0, so a queue that could not be added or removed stops the test.
        /// </summary>
        private static void Lpadmin(string argumentos)
        {
            using var proceso = Process.Start("lpadmin", argumentos);
            proceso.WaitForExit();
            Assert.Equal(0, proceso.ExitCode);
        }

        [Fact]
        public void ListaLasColasDelSistemaDeImpresion()
        {
            var nombres = new[] { "Cocina_" + Guid.NewGuid().ToString("N")[..8], "Barra_" + Guid.NewGuid().ToString("N")[..8] };
            foreach (var nombre in nombres)
                Lpadmin($"-p {nombre} -E -v file:///dev/null");
            try
            {
                var impresoras = new ImpresoraService().ObtenerImpresoras();
                Assert.Contains(nombres[0], impresoras);
                Assert.Contains(nombres[1], impresoras);
            }
            finally
            {
                foreach (var nombre in nombres)
                    Lpadmin($"-x {nombre}");
            }
        }
    }
}
