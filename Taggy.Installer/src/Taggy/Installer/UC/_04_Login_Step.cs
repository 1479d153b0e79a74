/*
 * Signs the user in through Form_Login and records the result in
 * StatoInstallazione.Login_Effettuato. It then updates the status label and raises
 * LoginEffettuatoChanged so the wizard enables or disables Avanti.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Taggy.Module.Forms;

namespace Taggy.Installer.UC
{
    /// <summary>
    /// The sign-in: Form_Login decides whether the installation can go on.
    /// </summary>
    public class _04_Login_Step : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private LabelControl labelControl_Stato;
        private SimpleButton simpleButton_Accedi;

        /// <summary>
        /// Raised with the new sign-in state, so the wizard can enable or disable moving forward.
        /// </summary>
        public event Action<bool> LoginEffettuatoChanged;

        public _04_Login_Step()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        private void simpleButton_Accedi_Click(object sender, EventArgs e)
        {
            using (Form_Login login = new Form_Login())
            {
                // Each attempt overwrites the flag, so a failed attempt after a successful one
                // turns it back to false; the using block disposes the dialog once Esegui returns.
                Classi.StatoInstallazione.Login_Effettuato = login.Esegui();
            }
            labelControl_Stato.Text = Classi.StatoInstallazione.Login_Effettuato ? "Accesso effettuato" : "Accesso non effettuato";
            // Raised only when a handler is subscribed.
            LoginEffettuatoChanged?.Invoke(Classi.StatoInstallazione.Login_Effettuato);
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
            this.labelControl_Stato = new LabelControl();
            this.simpleButton_Accedi = new SimpleButton();
            this.SuspendLayout();
            // 
            // labelControl_Stato
            // 
            this.labelControl_Stato.Location = new Point(20, 30);
            this.labelControl_Stato.Name = "labelControl_Stato";
            this.labelControl_Stato.Text = "Accedi con il tuo account Taggy per continuare";
            // 
            // simpleButton_Accedi
            // 
            this.simpleButton_Accedi.Location = new Point(20, 60);
            this.simpleButton_Accedi.Name = "simpleButton_Accedi";
            this.simpleButton_Accedi.Size = new Size(140, 34);
            this.simpleButton_Accedi.Text = "Accedi...";
            this.simpleButton_Accedi.Click += new EventHandler(this.simpleButton_Accedi_Click);
            // 
            // _04_Login_Step
            // 
            this.Controls.Add(this.labelControl_Stato);
            this.Controls.Add(this.simpleButton_Accedi);
            this.Name = "_04_Login_Step";
            this.ResumeLayout(false);
        }
    }
}
