/*
 * Removes an installation in sequence: the Taggy.Servizio service, the Start-menu folder, four
 * file-association keys, the uninstall entry and finally the folder recorded in it. The first
 * exception stops the sequence, leaving earlier steps done, and comes back as a prefixed message.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Taggy.Installer.UC
{
    public partial class _06_Installazione_Step
    {
        private const string Chiave_Disinstallazione = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Taggy";

        /// <summary>
        /// Undoes what Installa made: the service, the Start-menu shortcuts, the file associations, the
        /// uninstall entry and the installed files. Returns null, or the error.
        /// </summary>
        public static string Disinstalla()
        {
            string err = null;
            try
            {
                // A step built with no form serves only to call Disinstalla_Servizio and is
                // disposed right after.
                using (_06_Installazione_Step step = new _06_Installazione_Step(null))
                {
                    step.Disinstalla_Servizio("Taggy.Servizio");
                }

                string cartellaMenu = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), "Taggy");
                if (Directory.Exists(cartellaMenu))
                    Directory.Delete(cartellaMenu, true);

                foreach (string chiave in new[] { ".tgyp", "TaggyProgetto.tgyp", ".tgye", "TaggyEtichetta.tgyp" })
                {
                    // Passing false skips keys that are already missing instead of throwing.
                    Registry.ClassesRoot.DeleteSubKeyTree(chiave, false);
                }

                string installPath;
                // The install folder is read before the key is deleted because this key is the
                // only place it comes from; a missing key or value leaves it null, and the files
                // are then kept.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Chiave_Disinstallazione))
                {
                    installPath = key?.GetValue("InstallLocation") as string;
                }
                Registry.LocalMachine.DeleteSubKeyTree(Chiave_Disinstallazione, false);

                if (!string.IsNullOrEmpty(installPath) && Directory.Exists(installPath))
                    Directory.Delete(installPath, true);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            finally
            {
                if (err != null) { err = "_06_Installazione_Step.Disinstalla: " + err; }
            }
            return err;
        }
    }
}
