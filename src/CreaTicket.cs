namespace VeltaVik.GarlaTo.Servicios
{
    using System;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// Lays out a kitchen ticket of a receipt printer, 40 characters wide, and on CortaTicket
    /// sends it with the cut to the printer: a raw ESC/POS job (code page 850) to the CUPS queue
    /// of that name, through lp.
    /// </summary>
    public class CreaTicket
    {
        private const int Ancho = 40;
        private readonly string _impresora;
        private readonly StringBuilder _texto = new StringBuilder();

        public CreaTicket(string impresora)
        {
            _impresora = impresora;
        }

        /// <summary>One line with the first text on the left and the second on the right.</summary>
        public void TextoExtremos(string izquierda, string derecha)
        {
            derecha = Recortar(derecha, Ancho);
            Linea(Recortar(izquierda, Ancho - derecha.Length - 1).PadRight(Ancho - derecha.Length) + derecha);
        }

        public void TextoCentro(string texto)
        {
            texto = Recortar(texto, Ancho);
            Linea(texto.PadLeft((Ancho + texto.Length) / 2));
        }

        public void EncabezadoComanda()
        {
            Linea("CANT  ARTICULO");
        }

        /// <summary>The quantity and the article, and under them the line's text when it has one.</summary>
        public void AgregaArticuloYCantidad(string articulo, int cantidad, string concepto)
        {
            Linea(Recortar(cantidad.ToString().PadLeft(4) + "  " + articulo, Ancho));
            if (!string.IsNullOrEmpty(concepto))
                Linea(Recortar("      " + concepto, Ancho));
        }

        public void LineasGuion()
        {
            Linea(new string('-', Ancho));
        }

        public void LineasAsterisco()
        {
            Linea(new string('*', Ancho));
        }

        public void LineasIgual()
        {
            Linea(new string('=', Ancho));
        }

        public void LineasBlanco(int lineas)
        {
            for (var i = 0; i < lineas; i++)
                Linea("");
        }

        /// <summary>Cuts the paper: the ticket is sent to the printer. Throws when the print system refuses it.</summary>
        public void CortaTicket()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var texto = Encoding.GetEncoding(850).GetBytes(_texto.ToString());
            var inicio = new byte[] { 0x1B, 0x40, 0x1B, 0x74, 2 };   // ESC @ (reset), ESC t 2 (page 850)
            var corte = new byte[] { 0x1D, 0x56, 0x42, 0 };          // GS V B 0 (feed and cut)

            var inicioLp = new ProcessStartInfo("lp")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            foreach (var argumento in new[] { "-d", _impresora, "-o", "raw" })
                inicioLp.ArgumentList.Add(argumento);
            using (var lp = Process.Start(inicioLp))
            {
                var errores = lp.StandardError.ReadToEndAsync();
                lp.StandardOutput.ReadToEndAsync();
                var entrada = lp.StandardInput.BaseStream;
                entrada.Write(inicio, 0, inicio.Length);
                entrada.Write(texto, 0, texto.Length);
                entrada.Write(corte, 0, corte.Length);
                entrada.Close();
                lp.WaitForExit();
                if (lp.ExitCode != 0)
                    throw new InvalidOperationException("The printer " + _impresora + " refused the ticket: " + errores.Result.Trim());
            }
            _texto.Clear();
        }

        private void Linea(string texto)
        {
            _texto.Append(texto).Append('\n');
        }

        private static string Recortar(string texto, int largo)
        {
            texto = texto ?? "";
            return texto.Length > largo ? texto.Substring(0, Math.Max(largo, 0)) : texto;
        }
    }
}
