// Stand-in for WMI (System.Management) where the OS is not Windows: Win32_Printer answers from this
// machine's printers; every other class has no instances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> valori;
        public ManagementObject(Dictionary<string, object> valori) { this.valori = valori; }
        public object this[string nome] { get { return valori.TryGetValue(nome, out object v) ? v : null; } }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> oggetti;
        public ManagementObjectCollection(List<ManagementObject> oggetti) { this.oggetti = oggetti; }
        public IEnumerator GetEnumerator() { return oggetti.GetEnumerator(); }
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
                        { "Name", nome }, { "PortName", Porta(nome) }, { "Shared", false }, { "Network", false },
                        { "Local", true }, { "ShareName", null }, { "ServerName", null },
                    }));
                }
            }
            return new ManagementObjectCollection(oggetti);
        }

        /// <summary>The queue's device URI, as CUPS keeps it.</summary>
        private static string Porta(string stampante)
        {
            const string conf = "/etc/cups/printers.conf";
            if (!File.Exists(conf)) return null;
            string[] righe = File.ReadAllLines(conf);
            int i = Array.FindIndex(righe, r => r.Trim() == "<Printer " + stampante + ">" || r.Trim() == "<DefaultPrinter " + stampante + ">");
            return i < 0 ? null : righe.Skip(i).TakeWhile(r => r.Trim() != "</Printer>" && r.Trim() != "</DefaultPrinter>")
                                     .FirstOrDefault(r => r.StartsWith("DeviceURI "))?.Substring(10);
        }

        public void Dispose() { }
    }
}
