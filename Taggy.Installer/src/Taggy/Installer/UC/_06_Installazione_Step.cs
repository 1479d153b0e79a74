/*
 * Performs the whole installation as soon as the step loads. It stops and removes a previous
 * service, then copies the icon and each component folder from the installer's parent directory
 * into the chosen folder. It adds Start-menu shortcuts and file associations for the two
 * components that have an executable, registers and starts the service through sc and
 * ServiceController, runs a bundled setup silently, and writes the uninstall entry. Shortcut and
 * setup failures are collected in one text, while an exception ends the sequence early. Either
 * way, the finally block reports the outcome, and progress is shown in statusLabel and repainted
 * with Application.DoEvents on the UI thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Taggy.Installer.UC
{
    public partial class _06_Installazione_Step : UserControl
    {
        private Label statusLabel;

        /// <summary>
        /// Used to lock the host's navigation buttons during the work and to relabel Avanti at the
        /// end. A null reference would also throw inside finally.
        /// </summary>
        private InstallerForm _InstallerForm;                                               // Riferimento all'oggetto "InstallerForm"

        private System.ComponentModel.IContainer components;

        public _06_Installazione_Step(InstallerForm installerForm)
        {
            InitializeComponent();

            Dock = System.Windows.Forms.DockStyle.Fill;

            _InstallerForm = installerForm;

            // Built in code rather than in the designer. It fills the control and carries every
            // progress and result message.
            statusLabel = new Label
            {
                Dock = DockStyle.Fill,
                Font = new Font("Segoe UI", 10F),
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "Preparazione all'installazione..."
            };

            Controls.Add(statusLabel);


            // BeginInvoke queues Installa after Load returns, so the control and its label paint
            // before the long blocking work starts on the UI thread.
            Load += (s, e) => {
                BeginInvoke(new MethodInvoker(() => Installa()));
            };
        }

        private void Installa()
        {
            // The finally block chooses the result message only by whether err is null. Appending
            // to a null string treats it as empty, so any appended message makes err non-null.
            string err = null;
            bool riavvio_Necessario = false;

            try
            {
                string msgErr;


                // Imposta pulsanti Installazione in Corso
                _InstallerForm.simpleButton_Avanti.Enabled = false;
                _InstallerForm.simpleButton_Indietro.Enabled = false;
                // The buttons are disabled before any change so the user cannot leave mid-install.
                // DoEvents repaints them because nothing else pumps messages until Installa
                // returns.
                Application.DoEvents();



                // Disinstalla il servizio se già esiste
                Disinstalla_Servizio("Taggy.Servizio");


                // Crea directory di installazione
                string installPath = Classi.StatoInstallazione.Cartella_Installazione;
                if (!System.IO.Directory.Exists(installPath))
                    System.IO.Directory.CreateDirectory(installPath);


                // Copia file
                var subfolders = new[]
                {
                    new { Nome = "Taggy.Manager",  ExeName = "Taggy.Manager.exe",  Estensione = ".tgyp", ProgId = "TaggyProgetto.tgyp", Descrizione = "Taggy Progetto" },
                    new { Nome = "Taggy.Designer", ExeName = "Taggy.Designer.exe", Estensione = ".tgye", ProgId = "TaggyEtichetta.tgyp", Descrizione = "Taggy Etichetta" },
                    new { Nome = "Taggy.Servizio", ExeName = (string)null, Estensione = (string)null, ProgId = (string)null, Descrizione = (string)null},
                    new { Nome = "Taggy.Installer", ExeName = (string)null, Estensione = (string)null, ProgId = (string)null, Descrizione = (string)null }
                };
                // Sources are read from the parent of the installer's own folder, which must hold
                // taggy.ico, one folder per subfolders entry and the setup executable. Example:
                // with the installer running from D:\Setup\Bin, files come from D:\Setup.
                string installerExcPath = System.IO.Directory.GetParent(Application.StartupPath).FullName;

                // Icona generale applicativo {Taggy]
                System.IO.File.Copy(System.IO.Path.Combine(installerExcPath, "taggy.ico"), System.IO.Path.Combine(installPath, "taggy.ico"), true);
                
                // Processed in array order. A missing source folder makes CopyDirectory throw into
                // the catch, which skips the later folders, the service, the setup run and the
                // uninstall entry.
                foreach (var sub in subfolders)
                {
                    string origine_SubFolder = System.IO.Path.Combine(installerExcPath, sub.Nome);
                    string destinazione_SubFolder = System.IO.Path.Combine(installPath, sub.Nome);
                    statusLabel.Text = $"Installazione di {sub.Nome} in corso...";
                    Application.DoEvents();

                    // Copia files
                    CopyDirectory(origine_SubFolder, destinazione_SubFolder);

                    // Copia il file .ico nella cartella di installazione
                    string origine_File_taggy_ico = System.IO.Path.Combine(installerExcPath, "taggy.ico");
                    string destinazione_File_taggy_ico = System.IO.Path.Combine(installPath, "taggy.ico");
                    System.IO.File.Copy(origine_File_taggy_ico, destinazione_File_taggy_ico, true);




                    // Se la subfolder non ha un eseguibile, salta collegamento e associazione estensione
                    if (sub.ExeName == null)
                        continue;



                    // Both the shortcut and the association point at the copied executable in the
                    // install folder, not at the installer's source copy.
                    string exePathFinale = System.IO.Path.Combine(destinazione_SubFolder, sub.ExeName);



                    // Collegamento nel Menu Avvio
                    CreaCollegamento_NelMenuStart(sub.Nome, exePathFinale, out msgErr);
                    // A shortcut failure does not stop the install. Each message is appended on
                    // its own line.
                    if (msgErr != null)
                        err += msgErr + Environment.NewLine;


                    // Associa estensione
                    AssociaEstensione(sub.Estensione, sub.ProgId, sub.Descrizione, exePathFinale, exePathFinale);
                }

                // Servizio
                statusLabel.Text = "Registrazione del servizio Taggy.Servizio...";
                Application.DoEvents();
                // Points the service at the binary just copied by the loop. Because the service
                // was deleted earlier, sc create works with the same name.
                string servizio_ExePath = System.IO.Path.Combine(installPath, "Taggy.Servizio", "Taggy.Servizio.exe");
                Installa_Servizio("Taggy.Servizio", servizio_ExePath);



                // Installa Firebird se non presente
                statusLabel.Text = "Installo FireBird (se non presente)..." + Environment.NewLine + "L'operazione potrebbe richiedere alcuni minuti";
                Application.DoEvents();
                // The setup runs hidden and blocks until it exits. An exit code of 3010 sets
                // riavvio_Necessario, and any other non-zero code appends its text to err.
                Esegui_Exe(System.IO.Path.Combine(installerExcPath, "Firebird-4.0.5.3140-0-x64.exe"), "/VERYSILENT /NORESTART /NOCANCEL", out riavvio_Necessario, out msgErr);
                if (msgErr != null)
                    err += msgErr + Environment.NewLine;

                // Registra disinstallazione 
                RegistraDisinstallazione(System.IO.Path.Combine(installPath, "Taggy.Installer"));
            }
            catch (Exception ex)
            {
                // Replaces any messages gathered so far with the exception's message alone.
                err = ex.Message;
            }
            finally
            {
                if (err != null)
                {
                    statusLabel.Text = "Installazione completata con Errori.";
                    MessageBox.Show(err);
                }
                else
                    statusLabel.Text = "Installazione completata con successo.";

                // Runs on success and failure alike. It leaves only the relabelled Avanti enabled,
                // so the wizard can always be closed, and the reboot notice comes after the result
                // message.
                _InstallerForm.simpleButton_Avanti.Text = "Finito";
                _InstallerForm.simpleButton_Avanti.Enabled = true;
                _InstallerForm.simpleButton_Indietro.Enabled = false;
                Application.DoEvents();

                if (riavvio_Necessario)
                    MessageBox.Show("Riavviare il computer per rendere effettive tutte le modifiche.");
            }
        }

        /// <summary>
        /// installPath is the installed Taggy.Installer folder, so GetParent gives the install root
        /// used for InstallLocation and for the Manager icon path. UninstallString launches the
        /// copied installer with the argument disinstalla, and the key sits under LocalMachine,
        /// which requires administrative rights.
        /// </summary>
        private void RegistraDisinstallazione(string installPath)
        {
            string uninstaller_ExePath = System.IO.Path.Combine(installPath, "Taggy.Installer.exe");
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(
                Chiave_Disinstallazione, true))
            {
                key.SetValue("DisplayName", "Taggy");
                key.SetValue("DisplayVersion", "1.0");
                key.SetValue("Publisher", "Rossi Software");
                key.SetValue("InstallLocation", System.IO.Directory.GetParent(installPath));
                key.SetValue("UninstallString", "\"" + uninstaller_ExePath + "\" disinstalla");
                key.SetValue("DisplayIcon", System.IO.Path.Combine(System.IO.Directory.GetParent(installPath).FullName, "Taggy.Manager", "Taggy.Manager.exe"));
                key.SetValue("InstallDate", DateTime.Now.ToString("yyyyMMdd"));
                // Setting NoModify and NoRepair to DWORD 1 leaves only removal in the
                // installed-programs list.
                key.SetValue("NoModify", 1, Microsoft.Win32.RegistryValueKind.DWord);
                key.SetValue("NoRepair", 1, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }
        /// <summary>
        /// Writes two keys under HKEY_CLASSES_ROOT. The extension's default value names the ProgID,
        /// and the ProgID holds the description, a DefaultIcon at index 0 and an open command.
        /// Example: .tgyp maps to TaggyProgetto.tgyp, whose open command is "…\Taggy.Manager.exe"
        /// "%1", and the double-clicked file replaces %1.
        /// </summary>
        private void AssociaEstensione(string estensione, string progId, string descrizione, string exePath, string icona)
        {
            // Associa estensione
            using Microsoft.Win32.RegistryKey extKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(estensione);
            extKey.SetValue("", progId);
            extKey.Close();

            // Registra ProgID per estensione
            using Microsoft.Win32.RegistryKey progKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progId);
            progKey.SetValue("", descrizione);
            using (Microsoft.Win32.RegistryKey iconaKey = progKey.CreateSubKey("DefaultIcon")) iconaKey.SetValue("", "\"" + icona + "\",0");
            using (Microsoft.Win32.RegistryKey comandoKey = progKey.CreateSubKey(@"shell\open\command")) comandoKey.SetValue("", "\"" + exePath + "\" \"%1\"");
            progKey.Close();
        }

        /// <summary>
        /// Starts the executable and waits without a timeout, then maps the exit code: 0 is
        /// success, 3010 is success with the reboot flag, and any other code becomes an error text.
        /// A failure to start is also returned as text rather than thrown.
        /// </summary>
        private bool Esegui_Exe  (string nomeFile, string parametri,  out bool riavvio_Necessario, out string err)
        {
            err = null;
            riavvio_Necessario = false;
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = nomeFile,
                    Arguments = parametri,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                using (Process process = Process.Start(psi))
                {
                    // Blocks the UI thread until the setup exits, which is why the label warns
                    // that this may take minutes.
                    process.WaitForExit();

                    int exitCode = process.ExitCode;

                    switch (exitCode)
                    {
                        case 0:
                            return true; // OK
                        case 3010:
                            riavvio_Necessario = true; // 3010 è stato accettato, ma riavvio richiesto
                            return true;
                        default:
                            err = string.Format("Il processo è terminato con ExitCode {0}", exitCode);
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                err = "Errore durante l'esecuzione: " + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Creates or overwrites &lt;CommonPrograms&gt;\Taggy\&lt;nomeApp&gt;.lnk through the WSH
        /// COM object. CommonPrograms is the all-users Start menu, and any failure is returned in
        /// err instead of thrown.
        /// </summary>
        private void CreaCollegamento_NelMenuStart(string nomeApp, string pathEseguibile, out string err)
        {
            err = null;
            try
            {
                // Cartella del menu start di tutti gli utenti
                string cartellaMenu = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms),
                    "Taggy"
                );
                System.IO.Directory.CreateDirectory(cartellaMenu);

                // Percorso completo del file collegamento
                string percorsoLink = System.IO.Path.Combine(cartellaMenu, nomeApp + ".lnk");

                // Uso di IWshRuntimeLibrary per creare un collegamento .lnk
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(percorsoLink);
                shortcut.TargetPath = pathEseguibile;
                shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(pathEseguibile);

                // Imposta icona personalizzata (il file .ico è un livello sopra la cartella dell'eseguibile)
                string percorsoIcona = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pathEseguibile), "..", "taggy.ico");
                // Example: for an executable in X\Taggy.Manager, the combined path
                // X\Taggy.Manager\..\taggy.ico normalises to X\taggy.ico. That is the icon
                // Installa copies to the install root.
                percorsoIcona = System.IO.Path.GetFullPath(percorsoIcona);
                shortcut.IconLocation = percorsoIcona;

                shortcut.Save();
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
        }

        /// <summary>
        /// Copies recursively and overwrites existing files. Files already in the target with no
        /// source counterpart are kept, and a missing sourceDir throws from GetFiles.
        /// </summary>
        private void CopyDirectory(string sourceDir, string targetDir)
        {
            System.IO.Directory.CreateDirectory(targetDir);

            foreach (string file in System.IO.Directory.GetFiles(sourceDir))
            {
                string destFile = System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(file));
                System.IO.File.Copy(file, destFile, true);
            }

            foreach (string subDir in System.IO.Directory.GetDirectories(sourceDir))
            {
                string destSubDir = System.IO.Path.Combine(targetDir, System.IO.Path.GetFileName(subDir));
                CopyDirectory(subDir, destSubDir);
            }
        }



        /// <summary>
        /// Stops the service before deleting it, because sc delete on a running service only marks
        /// it for deletion. The deletion needs to take effect before a service with the same name
        /// is created again.
        /// </summary>
        private void Disinstalla_Servizio(string nome_Servizio)
        {
            if (ServiceExists(nome_Servizio))
            {
                statusLabel.Text = "Rimozione Servizio " + nome_Servizio + " in corso";
                Application.DoEvents();

                StopService(nome_Servizio);
                DeleteService(nome_Servizio);
            }
        }
        private void Installa_Servizio(string nome_Servizio, string servizio_ExePath)
        {
            statusLabel.Text = $"Installazione del servizio '{nome_Servizio}'...";
            Application.DoEvents();

            // Crea il servizio
            CreateService(nome_Servizio, servizio_ExePath);

            // Avvia il servizio
            statusLabel.Text = $"Avvio del servizio '{nome_Servizio}'...";
            Application.DoEvents();
            StartService(nome_Servizio);
        }

        /// <summary>
        /// Matches the exact, case-sensitive service name against every installed service.
        /// </summary>
        private bool ServiceExists(string serviceName)
        {
            return ServiceController.GetServices().Any(s => s.ServiceName == serviceName);
        }

        private void StopService(string serviceName)
        {
            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {
                    // Calls Stop only when the service is neither stopped nor stopping, then waits
                    // up to 10 seconds. A timeout, like any other error, only shows a message box,
                    // so the caller goes on to delete.
                    if (controller.Status != ServiceControllerStatus.Stopped &&
                        controller.Status != ServiceControllerStatus.StopPending)
                    {
                        controller.Stop();
                        controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nello stop del servizio: " + ex.Message);
            }
        }

        private void DeleteService(string serviceName)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sc", $"delete {serviceName}")
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            // Waits for sc to exit so the deletion is issued before the caller continues. The exit
            // code is not read.
            Process.Start(psi)?.WaitForExit();
        }

        private void CreateService(string serviceName, string exePath)
        {
            // The account comes from the shared install state. An empty domain means a local
            // account written as .\name, otherwise it becomes DOMAIN\name.
            string username = Classi.StatoInstallazione.esecuzServizio_NomeUtente;
            string password = Classi.StatoInstallazione.esecuzServizio_Password;
            string domain = Classi.StatoInstallazione.esecuzServizio_Dominio;

            if (String.IsNullOrEmpty(domain)) 
                username = ".\\" + username;    //ad es. ".\utente"

            else
                username = domain + "\\" + username;


            // sc requires a space after each "name=" token, so "binPath= " and "start= " must keep
            // that exact form. The path reaches sc within quotes of its own, so the service's image
            // path stays one file even with spaces in it.
            string arguments = $"create {serviceName} binPath= \"{EscapeArg("\"" + exePath + "\"")}\" start= auto";

            // username already carries a prefix here, so in practice the password decides whether
            // obj= and password= are added. Without them, sc creates the service under its default
            // LocalSystem account.
            if (!String.IsNullOrWhiteSpace(username) && !String.IsNullOrWhiteSpace(password))
            {
                // Aggiunge parametri per utenza e password
                arguments += $" obj= \"{EscapeArg(username)}\" password= \"{EscapeArg(password)}\"";
            }

            ProcessStartInfo psi = new ProcessStartInfo("sc", arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            // Waits for sc so the service exists before Installa_Servizio tries to start it.
            Process.Start(psi)?.WaitForExit();
        }

        // Prepara un valore da racchiudere tra virgolette nella riga di comando
        private static string EscapeArg(string value)
        {
            if (value == null)
                return value;

            // Applies the Windows command-line quoting rules. A run of backslashes stays unchanged
            // before an ordinary character, but before a quote it is doubled and one more
            // backslash is added. Example: the quoted path "C:\A B\s.exe" becomes \"C:\A
            // B\s.exe\", so once wrapped in outer quotes the target program still receives the
            // inner quotes.
            var sb = new System.Text.StringBuilder();
            int backslashes = 0;
            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(ch);
            }
            // Trailing backslashes are doubled so they do not escape the closing quote the caller
            // appends. Example: pass\ becomes pass\\.
            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }

        /// <summary>
        /// Starts the service only from Stopped and waits up to 10 seconds for Running. Errors and
        /// timeouts just show a message box, so Installa continues and can still report success.
        /// </summary>
        private void StartService(string serviceName)
        {
            try
            {
                using (ServiceController controller = new ServiceController(serviceName))
                {
                    if (controller.Status == ServiceControllerStatus.Stopped)
                    {
                        controller.Start();
                        controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nell'avvio del servizio: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the component container. All visible content is built in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
