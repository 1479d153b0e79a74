/*
 * Checks whether a folder can be listed; for a UNC path that fails a direct attempt, it opens a
 * network connection with the supplied credentials through the Windows mpr.dll API and tries
 * again. CheckAccess records the path and whether a connection was added, and Dispose reads both
 * to cancel that connection. An instance should therefore be disposed after use, as
 * Accesso_Consentito does with using.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Taggy.Module.Utility
{
    public class FolderAccessChecker : IDisposable
    {
        #region "Import Win32: WNetAddConnection2 e WNetCancelConnection2"

        /// <summary>
        /// Managed mirror of the Win32 NETRESOURCE structure, passed to native code with sequential
        /// layout, so the field order must match the native definition.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class NetResource
        {
            public int Scope;
            public int ResourceType;
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        [DllImport("mpr.dll", EntryPoint = "WNetAddConnection2")]
        private static extern int WNetAddConnection2(NetResource netResource, string password, string username, int flags);

        [DllImport("mpr.dll", EntryPoint = "WNetCancelConnection2")]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);
        #endregion

        private string _networkName = null;
        private bool _connected = false;

        /// <summary>
        /// Runs one check inside a using block, so any connection opened is cancelled before the
        /// result returns; an InvalidOperationException from a failed connection still passes out
        /// to the caller.
        /// </summary>
        public static bool Accesso_Consentito(string cartella, string utente, string password, string dominio)
        {
            using (var checker = new FolderAccessChecker())
            {
                return checker.CheckAccess(cartella, new NetworkCredential(utente, password, dominio));
            }
        }
        
        /// <summary>
        /// Verifica l'accesso a un percorso, con credenziali opzionali per percorsi di rete.
        /// </summary>
        public bool CheckAccess(string path, NetworkCredential credentials = null)
        {
            _networkName = path;

            if (TryAccess(path))
                return true;

            // se non è accesso diretto, prova con credenziali se esistono
            if (credentials != null && path.StartsWith(@"\\"))
            {
                var nr = new NetResource
                {
                    Scope = 2, // RESOURCE_CONNECTED
                    ResourceType = 1, // Disk
                    DisplayType = 3, // Share folder
                    RemoteName = path
                };

                int result = WNetAddConnection2(
                    nr,
                    credentials.Password,
                    string.IsNullOrWhiteSpace(credentials.Domain)
                        ? credentials.UserName
                        : credentials.Domain + @"\" + credentials.UserName,
                    0);

                if (result != 0)
                    throw new InvalidOperationException($"Errore connessione rete ({result}): {new Win32Exception(result).Message}");

                _connected = true;

                // The connection stays open until Dispose even if this second attempt still fails.
                return TryAccess(path);
            }

            return false;
        }

        private bool TryAccess(string path)
        {
            try
            {
                // Only obtaining the enumerator is tried and no entry is read, so an empty folder
                // counts as accessible, while any exception gives false.
                using (var e = Directory.EnumerateFileSystemEntries(path).GetEnumerator())
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (_connected && _networkName != null)
            {
                // force true cancels the connection even if files on it are still open.
                WNetCancelConnection2(_networkName, 0, true);
                _connected = false;
            }
        }
    }
}
