/*
 * Runs the setup as a six-step wizard hosted in panelControl_Step, with Passo holding the step on
 * screen. The licence, folder, login and service steps are built once in the constructor and
 * reused, so their input survives going back. The welcome and installation steps are created anew
 * each time they are shown. Avanti first lets Conferma_Passo copy the folder or service step into
 * StatoInstallazione, and the licence and login steps enable or disable Avanti through their
 * events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Taggy.Installer.Classi;
using Taggy.Installer.UC;

namespace Taggy.Installer
{
    /// <summary>
    /// The setup wizard: Indietro and Avanti move through the steps; Avanti moves on only when the
    /// step allows it, and after the installation ("Finito") it closes the wizard.
    /// </summary>
    public class InstallerForm : Form
    {
        /// <summary>
        /// Current step, 1 to 6; Mostra_Passo treats any value above 5 as the installation step.
        /// </summary>
        private int Passo;
        private _02_Licenza_Step step_Licenza;
        private _03_Cartella_Step step_Cartella;
        private _04_Login_Step step_Login;
        private _05_Servizio_Step step_Servizio;

        private System.ComponentModel.IContainer components = null;
        private PanelControl panelControl_Step;
        private PanelControl panelControl_Pulsanti;
        public SimpleButton simpleButton_Indietro;
        public SimpleButton simpleButton_Avanti;

        public InstallerForm()
        {
            InitializeComponent();
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            step_Licenza = new _02_Licenza_Step();
            step_Licenza.LicenseAcceptedChanged += accettata => simpleButton_Avanti.Enabled = accettata;
            step_Cartella = new _03_Cartella_Step();
            step_Login = new _04_Login_Step();
            step_Login.LoginEffettuatoChanged += effettuato => simpleButton_Avanti.Enabled = effettuato;
            step_Servizio = new _05_Servizio_Step();

            Mostra_Passo(1);
        }

        private void Mostra_Passo(int passo)
        {
            Passo = passo;
            Control step;
            switch (passo)
            {
                case 1: step = new _01_Benvenuto_Step(); break;
                case 2: step = step_Licenza; break;
                case 3: step = step_Cartella; break;
                case 4: step = step_Login; break;
                case 5: step = step_Servizio; break;
                // The installation step receives this form, whose Indietro and Avanti buttons are
                // public.
                default: step = new _06_Installazione_Step(this); break;
            }
            // Controls.Clear only detaches the previous step without disposing it, which is what
            // lets the reused steps keep their state.
            panelControl_Step.Controls.Clear();
            panelControl_Step.Controls.Add(step);

            simpleButton_Indietro.Enabled = passo > 1;
            // On step 5 the button reads Installa because its next click shows the installation
            // step.
            simpleButton_Avanti.Text = passo == 5 ? "Installa" : "Avanti";
            // Steps 2 and 4 start from the saved flags, so coming back to an accepted licence or a
            // completed sign-in leaves Avanti enabled.
            simpleButton_Avanti.Enabled = passo == 2 ? StatoInstallazione.Licenza_Accettata
                                        : passo == 4 ? StatoInstallazione.Login_Effettuato
                                        : true;
        }

        /// <summary>
        /// Takes what the current step holds into StatoInstallazione; false keeps the wizard on it.
        /// </summary>
        private bool Conferma_Passo()
        {
            switch (Passo)
            {
                case 3:
                    return step_Cartella.Conferma();
                case 5:
                    return step_Servizio.Conferma();
                default:
                    return true;
            }
        }

        private void simpleButton_Avanti_Click(object sender, EventArgs e)
        {
            // On the installation step Avanti only closes the wizard; from step 5 a confirmed
            // click moves Passo to 6.
            if (Passo == 6)
            {
                Close();
                return;
            }
            if (!Conferma_Passo()) return;
            Mostra_Passo(Passo + 1);
        }

        private void simpleButton_Indietro_Click(object sender, EventArgs e)
        {
            if (Passo > 1) Mostra_Passo(Passo - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl_Step = new PanelControl();
            this.panelControl_Pulsanti = new PanelControl();
            this.simpleButton_Indietro = new SimpleButton();
            this.simpleButton_Avanti = new SimpleButton();
            this.panelControl_Pulsanti.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl_Step
            // 
            this.panelControl_Step.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl_Step.Dock = DockStyle.Fill;
            this.panelControl_Step.Name = "panelControl_Step";
            this.panelControl_Step.Padding = new Padding(8);
            // 
            // panelControl_Pulsanti
            // 
            this.panelControl_Pulsanti.Controls.Add(this.simpleButton_Avanti);
            this.panelControl_Pulsanti.Controls.Add(this.simpleButton_Indietro);
            this.panelControl_Pulsanti.Dock = DockStyle.Bottom;
            this.panelControl_Pulsanti.Name = "panelControl_Pulsanti";
            this.panelControl_Pulsanti.Padding = new Padding(5);
            this.panelControl_Pulsanti.Size = new Size(700, 50);
            // 
            // simpleButton_Indietro
            // 
            this.simpleButton_Indietro.Dock = DockStyle.Left;
            this.simpleButton_Indietro.Name = "simpleButton_Indietro";
            this.simpleButton_Indietro.Size = new Size(110, 38);
            this.simpleButton_Indietro.Text = "Indietro";
            this.simpleButton_Indietro.Click += new EventHandler(this.simpleButton_Indietro_Click);
            // 
            // simpleButton_Avanti
            // 
            this.simpleButton_Avanti.Dock = DockStyle.Right;
            this.simpleButton_Avanti.Name = "simpleButton_Avanti";
            this.simpleButton_Avanti.Size = new Size(110, 38);
            this.simpleButton_Avanti.Text = "Avanti";
            this.simpleButton_Avanti.Click += new EventHandler(this.simpleButton_Avanti_Click);
            // 
            // InstallerForm
            // 
            this.ClientSize = new Size(700, 480);
            this.Controls.Add(this.panelControl_Step);
            this.Controls.Add(this.panelControl_Pulsanti);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "InstallerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Installazione di Taggy";
            this.panelControl_Pulsanti.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
