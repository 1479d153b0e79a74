// Stand-in for WMI (System.Management) where the OS is not Windows: Win32_Printer answers from this
// machine's CUPS queues; Win32_LogicalDisk, Win32_Processor, Win32_BaseBoard and Win32_OperatingSystem
// answer the one property that InfoSistema reads, from this machine's own data; other classes have no instances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        private readonly Dictionary<string, object> valori;
        public ManagementObject(Dictionary<string, object> valori) { this.valori = valori; }
        public object this[string nome] { get { return valori.TryGetValue(nome, out object v) ? v : null; } }
        public void Dispose() { }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> oggetti;
        public ManagementObjectCollection(List<ManagementObject> oggetti) { this.oggetti = oggetti; }
        public IEnumerator GetEnumerator() { return oggetti.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string query) { this.query = query; }
        public ManagementObjectSearcher(string scope, string query) { this.query = query; }

        public ManagementObjectCollection Get()
        {
            var oggetti = new List<ManagementObject>();
            string classe = query.Split(' ').SkipWhile(x => !x.Equals("FROM", StringComparison.OrdinalIgnoreCase)).Skip(1).FirstOrDefault();
            if (string.Equals(classe, "Win32_Printer", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string nome in PrinterSettings.InstalledPrinters)
                {
                    oggetti.Add(new ManagementObject(new Dictionary<string, object>
                    {
                        { "Name", nome }, { "PortName", Voce_Coda(nome, "device-uri") }, { "Shared", Voce_Coda(nome, "printer-is-shared") == "true" }, { "Network", false },
                        { "Local", true }, { "ShareName", null }, { "ServerName", null },
                    }));
                }
            }
            else if (string.Equals(classe, "Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
            {
                // The system drive is the root file system; its id is what `stat -f -c %i /` prints.
                Aggiungi(oggetti, "VolumeSerialNumber", Esegui("stat", "-f -c %i /"));
            }
            else if (string.Equals(classe, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                // The first processor's identifying fields: vendor, family, model, stepping on x86; implementer, variant, part, revision on Arm.
                string[] campi = { "vendor_id", "cpu family", "model", "stepping", "CPU implementer", "CPU variant", "CPU part", "CPU revision" };
                var primo = File.ReadLines("/proc/cpuinfo").TakeWhile(r => r.Trim() != "").Select(r => r.Split(new[] { ':' }, 2))
                                .Where(r => r.Length == 2 && campi.Contains(r[0].Trim())).Select(r => r[1].Trim()).ToList();
                Aggiungi(oggetti, "ProcessorId", primo.Count == 0 ? null : string.Join("-", primo));
            }
            else if (string.Equals(classe, "Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
            {
                Aggiungi(oggetti, "SerialNumber", new[] { "/sys/class/dmi/id/board_serial", "/proc/device-tree/serial-number" }
                    .Select(Leggi).FirstOrDefault(v => !string.IsNullOrEmpty(v)));
            }
            else if (string.Equals(classe, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                Aggiungi(oggetti, "ProductID", Leggi("/etc/machine-id"));
            }
            return new ManagementObjectCollection(oggetti);
        }

        /// <summary>One instance with the one property, where its value can be read.</summary>
        private static void Aggiungi(List<ManagementObject> oggetti, string proprieta, string valore)
        {
            if (!string.IsNullOrEmpty(valore)) oggetti.Add(new ManagementObject(new Dictionary<string, object> { { proprieta, valore } }));
        }

        private static string Leggi(string file)
        {
            try { return File.ReadAllText(file).Trim('\0', ' ', '\n'); }
            catch (Exception) { return null; }
        }

        private static string Esegui(string comando, string argomenti)
        {
            using (Process p = Process.Start(new ProcessStartInfo(comando, argomenti) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string uscita = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return p.ExitCode == 0 ? uscita : null;
            }
        }

        /// <summary>One of the queue's options as CUPS answers them (`lpoptions -p`), such as device-uri or printer-is-shared.</summary>
        private static string Voce_Coda(string stampante, string chiave)
        {
            return (Esegui("lpoptions", "-p " + stampante) ?? "").Split(' ').FirstOrDefault(v => v.StartsWith(chiave + "="))?.Substring(chiave.Length + 1);
        }

        public void Dispose() { }
    }
}
