/*
 * Creates a local Linux account for the service, then walks InstallerForm through its licence,
 * folder, sign-in, service-account and installation steps by pressing its buttons and setting
 * private fields. After the wizard closes, the test checks the installed files, the menu shortcut,
 * the registry keys and the running service, then uninstalls and checks that each of them is gone.
 * The wizard and the test share the static StatoInstallazione flags, which are reset first so that
 * the run does not depend on earlier state. Processi adds the small helper that waits for a
 * command and returns its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using Taggy.Installer;
using Taggy.Installer.Classi;
using Taggy.Installer.UC;
using Xunit;

namespace Taggy.Tests
{
    /// <summary>Taggy.Installer: the wizard, the installation and the uninstall.</summary>
    public class InstallerTests
    {
        /// <summary>
        /// The account that the service step is given. It is created on the host if it is missing.
        /// </summary>
        private const string Utente_Servizio = "taggyservizio";
        private const string Password_Servizio = "Servizio.123";

        private static void Crea_Utente_Servizio()
        {
            // id exits with 0 when the user already exists, so the account is created only once
            // per machine.
            if (Process.Start("id", Utente_Servizio).WaitForExitAndCode() == 0) return;
            // -M creates the account without a home directory.
            Assert.Equal(0, Process.Start("useradd", "-M " + Utente_Servizio).WaitForExitAndCode());
            // chpasswd reads user:password lines from standard input. Redirecting that input
            // requires UseShellExecute to be false.
            Process p = Process.Start(new ProcessStartInfo("chpasswd") { RedirectStandardInput = true, UseShellExecute = false });
            p.StandardInput.WriteLine(Utente_Servizio + ":" + Password_Servizio);
            // Closing the input ends the stream, which lets chpasswd finish.
            p.StandardInput.Close();
            Assert.Equal(0, p.WaitForExitAndCode());
        }

        private static void Avanti(InstallerForm f)
        {
            // DoEvents lets the next step load and set its buttons before the test inspects them.
            f.simpleButton_Avanti.PerformClick();
            Application.DoEvents();
        }

        private static T Step<T>(InstallerForm f) where T : Control
        {
            // The current step is the first control in panelControl_Step.
            return (T)Aiuto.Campo<PanelControl>(f, "panelControl_Step").Controls[0];
        }

        [Fact]
        public void Procedura_RegoleInstallazioneEDisinstallazione()
        {
            Crea_Utente_Servizio();
            // The folder name contains a space and a fresh GUID. The space is later used to check
            // that the service path is quoted.
            string cartella = Path.Combine(Path.GetTempPath(), "taggy installato_" + Guid.NewGuid().ToString("N"));
            string menu = Path.Combine(Path.GetTempPath(), "taggy_menu_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(menu);
            // The menu shortcut is later looked for under this folder.
            Environment.CurrentDirectory = menu;
            StatoInstallazione.Licenza_Accettata = false;
            StatoInstallazione.Login_Effettuato = false;

            using (InstallerForm f = new InstallerForm())
            {
                f.Show();
                Assert.False(f.simpleButton_Indietro.Enabled);
                Avanti(f);
                // Licenza: Avanti only while accepted.
                Assert.False(f.simpleButton_Avanti.Enabled);
                CheckBox accetto = Aiuto.Campo<CheckBox>(Step<_02_Licenza_Step>(f), "checkBox1");
                accetto.Checked = true;
                Assert.True(f.simpleButton_Avanti.Enabled);
                accetto.Checked = false;
                Assert.False(f.simpleButton_Avanti.Enabled);
                accetto.Checked = true;
                Avanti(f);

                // Cartella: a relative path is refused.
                TextEdit testoCartella = Aiuto.Campo<TextEdit>(Step<_03_Cartella_Step>(f), "textEdit_Cartella");
                testoCartella.Text = "relativa";
                Aiuto.Chiudi_MessageBox();
                Avanti(f);
                // Still on the folder step after the refused relative path.
                Assert.IsType<_03_Cartella_Step>(Step<Control>(f));
                testoCartella.Text = cartella;
                Avanti(f);

                // Sign-in: Avanti only once signed in; the test starts behind the licence check.
                Assert.False(f.simpleButton_Avanti.Enabled);
                // Going back and forward again, with Login_Effettuato now set, shows the sign-in
                // step anew. This time Avanti is enabled.
                f.simpleButton_Indietro.PerformClick();
                StatoInstallazione.Login_Effettuato = true;
                Avanti(f);
                Assert.True(f.simpleButton_Avanti.Enabled);
                Avanti(f);

                // Service account: wrong credentials keep the step; right ones go on.
                _05_Servizio_Step servizio = Step<_05_Servizio_Step>(f);
                Aiuto.Campo<TextEdit>(servizio, "textEdit_Utente").Text = Utente_Servizio;
                Aiuto.Campo<TextEdit>(servizio, "textEdit_Password").Text = "sbagliata";
                Aiuto.Chiudi_MessageBox();
                Avanti(f);
                // The same step instance is still shown after the wrong password.
                Assert.Same(servizio, Step<Control>(f));
                Aiuto.Campo<TextEdit>(servizio, "textEdit_Password").Text = Password_Servizio;
                Avanti(f);
                Assert.Equal(Utente_Servizio, StatoInstallazione.esecuzServizio_NomeUtente);

                // Installazione runs as soon as its step is shown.
                DateTime limite = DateTime.Now.AddSeconds(120);
                while (f.simpleButton_Avanti.Text != "Finito" && DateTime.Now < limite) Application.DoEvents();
                Assert.Equal("Installazione completata con successo.", Aiuto.Campo<Label>(Step<_06_Installazione_Step>(f), "statusLabel").Text);
                // There is no way back once the installation has run.
                Assert.False(f.simpleButton_Indietro.Enabled);
                Avanti(f);
                // The last Avanti closes the wizard.
                Assert.False(f.Visible);
            }

            Assert.True(File.Exists(Path.Combine(cartella, "Taggy.Designer", "Taggy.Designer.exe")));
            Assert.True(File.Exists(Path.Combine(cartella, "Taggy.Installer", "Taggy.Installer.exe")));
            Assert.True(File.Exists(Path.Combine(cartella, "taggy.ico")));
            Assert.True(Directory.Exists(Path.Combine(cartella, "Taggy.Servizio")));
            Assert.Contains(Path.Combine(cartella, "Taggy.Manager", "Taggy.Manager.exe"), File.ReadAllText(Path.Combine(menu, "Taggy", "Taggy.Manager.lnk")));
            // Both extensions are registered under the classes root.
            Assert.Equal("TaggyProgetto.tgyp", Registry.ClassesRoot.OpenSubKey(".tgyp").GetValue(""));
            Assert.Equal("TaggyEtichetta.tgyp", Registry.ClassesRoot.OpenSubKey(".tgye").GetValue(""));
            using (RegistryKey chiave = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Taggy"))
            {
                // The uninstall command is the quoted path of the installer followed by the word
                // disinstalla.
                Assert.Equal("\"" + Path.Combine(cartella, "Taggy.Installer", "Taggy.Installer.exe") + "\" disinstalla", chiave.GetValue("UninstallString"));
                Assert.Equal(Path.Combine(cartella, "Taggy.Manager", "Taggy.Manager.exe"), chiave.GetValue("DisplayIcon"));
            }
            using (ServiceController sc = new ServiceController("Taggy.Servizio"))
            {
                Assert.Equal(ServiceControllerStatus.Running, sc.Status);
            }
            // The folder has a space: the service's image path is registered within quotes.
            Assert.Equal("\"" + Path.Combine(cartella, "Taggy.Servizio", "Taggy.Servizio.exe") + "\"",
                         File.ReadAllLines(Path.Combine(ServiceController.Cartella_Servizi, "Taggy.Servizio"))[0]);

            // A null result is expected. The checks that follow confirm that the folder, the
            // shortcuts, the registry keys and the service are all removed.
            Assert.Null(_06_Installazione_Step.Disinstalla());
            Assert.False(Directory.Exists(cartella));
            Assert.False(Directory.Exists(Path.Combine(menu, "Taggy")));
            Assert.Null(Registry.ClassesRoot.OpenSubKey(".tgyp"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Taggy"));
            Assert.DoesNotContain(ServiceController.GetServices(), s => s.ServiceName == "Taggy.Servizio");
        }
    }

    /// <summary>
    /// Processes run by the test: WaitForExitAndCode blocks until the process ends, then returns
    /// its exit code.
    /// </summary>
    internal static class Processi
    {
        public static int WaitForExitAndCode(this Process p)
        {
            p.WaitForExit();
            return p.ExitCode;
        }
    }
}
