/*
 * Sends finished ZPL text to a printer and lists the installed printers. The local path opens a
 * spooler handle through winspool, starts a RAW document and page, writes the text encoded in code
 * page 850, then ends the page and document and closes the handle. The network path writes the
 * same encoding straight to a TCP socket. Printer listing reads the WMI Win32_Printer class and
 * builds, for each printer, the name to use when opening it. The class holds no state, so each
 * call stands alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using System.Net.Sockets;
using Taggy.Module.BO;

namespace Taggy.Module.Utility
{
    public static class StampantiHelper
    {
        /// <summary>
        /// Field order and ANSI strings match the level 1 document info structure that
        /// StartDocPrinter is called with below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)] public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)] public string pDataType;
        }


        #region "Import per stamp tramite USB"

        /// <summary>
        /// The ANSI entry point takes the printer name as passed; a zero pDefault requests default
        /// access.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr hPrinter, IntPtr pDefault);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In] ref DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// Takes an unmanaged pointer and a byte count, which is why the text is first copied to
        /// unmanaged memory.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);
        #endregion

        /// <summary>
        /// Lists printers through WMI; missing or unparsable flags count as false.
        /// </summary>
        public static List<InfoStampante> ElencaStampanti()
        {
            // Stays empty, and is returned empty, when WMI reports no printers.
            var elenco = new List<InfoStampante>();

            // WMI errors are not caught here and reach the caller.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
            using (ManagementObjectCollection stampanti = searcher.Get())
            {
                foreach (ManagementObject printer in stampanti)
                {
                    // A missing property gives a null string, and TryParse on null returns false,
                    // so the flag becomes false.
                    var info = new InfoStampante
                    {
                        Nome = printer["Name"]?.ToString(),
                        Porta = printer["PortName"]?.ToString(),
                        Condivisa = bool.TryParse(printer["Shared"]?.ToString(), out var sh) && sh,
                        DiRete = bool.TryParse(printer["Network"]?.ToString(), out var nw) && nw,
                        Locale = bool.TryParse(printer["Local"]?.ToString(), out var lo) && lo,
                        NomeCondivisione = printer["ShareName"]?.ToString(),
                        NomeServer = printer["ServerName"]?.ToString()
                    };

                    // Costruisci il percorso completo di rete
                    if (info.DiRete && !string.IsNullOrEmpty(info.NomeServer) && !string.IsNullOrEmpty(info.NomeCondivisione))
                        info.PercorsoCompleto = $@"\\{info.NomeServer}\{info.NomeCondivisione}";
                    else
                        info.PercorsoCompleto = info.Nome;

                    elenco.Add(info);
                    // Each WMI object is released as soon as its values are copied.
                    printer.Dispose();
                }
            }

            return elenco;
        }

        /// <summary>
        /// Stampa istruzioni ZPL puro
        /// </summary>
        /// <param name="printerName"></param>
        /// <param name="zpl"></param>
        /// <returns></returns>
        public static bool Invia_ZPL_StampanteLocale(string printerName, string zpl)
        {
            IntPtr hPrinter;
            // The RAW data type makes the spooler pass the bytes unchanged, so the printer
            // receives them as ZPL commands; pOutputFile is left null so output goes to the
            // printer.
            var docInfo = new DOCINFOA()
            {
                pDocName = "Etichetta ZPL",
                pDataType = "RAW"
            };

            // Failing to open returns false before any memory is allocated, so there is nothing to
            // release.
            if (!OpenPrinter(printerName, out hPrinter, IntPtr.Zero))
                return false;

            // The level argument 1 tells the spooler to read docInfo with the DOCINFOA layout.
            bool success = StartDocPrinter(hPrinter, 1, ref docInfo);
            success = success && StartPagePrinter(hPrinter);

            // Code page 850, the printer's own character set for ZPL text, so accented letters print.
            byte[] bytes = Encoding.GetEncoding(850).GetBytes(zpl);
            // Allocated for exactly the encoded byte count and released after the handle is
            // closed.
            IntPtr pBytes = Marshal.AllocCoTaskMem(bytes.Length);
            Marshal.Copy(bytes, 0, pBytes, bytes.Length);

            // The number of bytes written is discarded; the result is true only if starting the
            // document, starting the page and writing all returned true.
            bool result = success && WritePrinter(hPrinter, pBytes, bytes.Length, out _);

            // End and close calls run even if starting the document failed, and their results are
            // ignored.
            EndPagePrinter(hPrinter);
            EndDocPrinter(hPrinter);
            ClosePrinter(hPrinter);

            // Freed only after ClosePrinter, so the buffer outlives every spooler call that could
            // read it.
            Marshal.FreeCoTaskMem(pBytes);
            return result;

        }


        /// <summary>
        /// Funzione per invio di istruzioni ZPL a una stampante Zebra tramite rete (porta 9100).
        /// </summary>
        /// <param name="zpl">Stringa ZPL</param>
        /// <param name="ipStampante">IP della stampante (es. "192.168.1.100")</param>
        /// <param name="porta">Porta TCP (default 9100)</param>
        public static void Invia_ZPL_StampanteRete(string zpl, string ipStampante, int porta = 9100)
        {
            // Opens a raw TCP connection and writes the whole string; connection errors are thrown
            // to the caller.
            using (TcpClient client = new TcpClient(ipStampante, porta))
            using (NetworkStream stream = client.GetStream())
            {
                // Uses the same code page as the local path so both routes send identical bytes.
                byte[] data = Encoding.GetEncoding(850).GetBytes(zpl);
                // Writes the whole buffer in one call; leaving the using blocks closes the stream
                // and the connection.
                stream.Write(data, 0, data.Length);
            }
        }
    }
}
