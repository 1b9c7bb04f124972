using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace VeltaVik.GarlaTo.Servicios
{
    /// <summary>
    /// The printers of the machine: the queues of its print system, CUPS, as `lpstat -e` lists them.
    /// </summary>
    public class ImpresoraService : IImpresoraService
    {
        public List<string> ObtenerImpresoras()
        {
            var inicio = new ProcessStartInfo("lpstat", "-e") { RedirectStandardOutput = true, RedirectStandardError = true };
            try
            {
                using (var proceso = Process.Start(inicio))
                {
                    var salida = proceso.StandardOutput.ReadToEnd();
                    proceso.WaitForExit();
                    return salida.Split('\n').Select(l => l.Trim()).Where(l => l != "").ToList();
                }
            }
            catch (Win32Exception)
            {
                // No print system on this machine: no printers.
                return new List<string>();
            }
        }
    }
}
