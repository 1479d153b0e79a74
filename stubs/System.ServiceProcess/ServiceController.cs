// Stand-in for the Windows service manager where the OS is not Windows. Services are records in one
// folder (TAGGY_SERVIZI, default /var/lib/taggy/servizi), a file per service written by stubs/native/sc:
// its first line the binPath, its second the state.
using System;
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, StartPending, StopPending, Running, ContinuePending, PausePending, Paused }

    public class ServiceController : IDisposable
    {
        public static string Cartella_Servizi
        {
            get { return Environment.GetEnvironmentVariable("TAGGY_SERVIZI") ?? "/var/lib/taggy/servizi"; }
        }

        public ServiceController(string name) { ServiceName = name; }

        public string ServiceName { get; }

        private string File_Servizio { get { return Path.Combine(Cartella_Servizi, ServiceName); } }

        public static ServiceController[] GetServices()
        {
            if (!Directory.Exists(Cartella_Servizi)) return new ServiceController[0];
            return Directory.GetFiles(Cartella_Servizi).Select(f => new ServiceController(Path.GetFileName(f))).ToArray();
        }

        private string[] Record()
        {
            if (!File.Exists(File_Servizio)) throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
            return File.ReadAllLines(File_Servizio);
        }

        public ServiceControllerStatus Status
        {
            get
            {
                string[] r = Record();
                return r.Length > 1 && Enum.TryParse(r[1], out ServiceControllerStatus s) ? s : ServiceControllerStatus.Stopped;
            }
        }

        private void Imposta(ServiceControllerStatus stato)
        {
            File.WriteAllLines(File_Servizio, new[] { Record()[0], stato.ToString() });
        }

        /// <summary>
        /// Start and Stop jump straight to Running or Stopped without the pending states, and they
        /// do not throw when the service is already in that state.
        /// </summary>
        public void Start() { Imposta(ServiceControllerStatus.Running); }

        public void Stop() { Imposta(ServiceControllerStatus.Stopped); }

        /// <summary>
        /// This method checks the status once and throws at once if it differs, instead of polling
        /// until the timeout passes.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus stato, TimeSpan attesa)
        {
            if (Status != stato) throw new System.TimeoutException("Time out has expired and the operation has not been completed.");
        }

        public void Dispose() { }
    }
}
