/*
 * Collects the user, password and domain the service should run under, and on confirmation stores
 * them in StatoInstallazione. Conferma checks the credentials through Controllo_Credenziali only
 * when a user is typed, and returns false to keep the wizard on this step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Taggy.Installer.Classi;

namespace Taggy.Installer.UC
{
    /// <summary>
    /// The account that runs the service. Left empty, the service runs under the default account;
    /// when a user is given, its credentials are checked before going on.
    /// </summary>
    public class _05_Servizio_Step : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private TextEdit textEdit_Utente;
        private TextEdit textEdit_Password;
        private TextEdit textEdit_Dominio;

        public _05_Servizio_Step()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
        }

        public bool Conferma()
        {
            string utente = textEdit_Utente.Text?.Trim();
            // The password is kept exactly as typed, spaces included, while user and domain are
            // trimmed.
            string password = textEdit_Password.Text;
            string dominio = textEdit_Dominio.Text?.Trim();

            // An empty domain is checked as "."; user svc with no domain is checked against "."
            // but stored with a null domain.
            if (!string.IsNullOrEmpty(utente)
                && !Controllo_Credenziali.Credenziali_Valide(utente, password, string.IsNullOrEmpty(dominio) ? "." : dominio))
            {
                MessageBox.Show("Utente o password non validi per l'esecuzione del servizio");
                return false;
            }

            // With no user, both user and password are stored as null whatever the password box
            // holds; the domain is stored whenever it is non-empty.
            StatoInstallazione.esecuzServizio_NomeUtente = string.IsNullOrEmpty(utente) ? null : utente;
            StatoInstallazione.esecuzServizio_Password = string.IsNullOrEmpty(utente) ? null : password;
            StatoInstallazione.esecuzServizio_Dominio = string.IsNullOrEmpty(dominio) ? null : dominio;
            return true;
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
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.textEdit_Utente = new TextEdit();
            this.textEdit_Password = new TextEdit();
            this.textEdit_Dominio = new TextEdit();
            this.SuspendLayout();
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(20, 20);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Text = "Account che esegue il servizio Taggy.Servizio (vuoto: account predefinito)";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(20, 58);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Utente";
            // 
            // textEdit_Utente
            // 
            this.textEdit_Utente.Location = new Point(120, 55);
            this.textEdit_Utente.Name = "textEdit_Utente";
            this.textEdit_Utente.Size = new Size(300, 26);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(20, 92);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Text = "Password";
            // 
            // textEdit_Password
            // 
            this.textEdit_Password.Location = new Point(120, 89);
            this.textEdit_Password.Name = "textEdit_Password";
            this.textEdit_Password.Properties.PasswordChar = '*';
            this.textEdit_Password.Size = new Size(300, 26);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(20, 126);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Text = "Dominio";
            // 
            // textEdit_Dominio
            // 
            this.textEdit_Dominio.Location = new Point(120, 123);
            this.textEdit_Dominio.Name = "textEdit_Dominio";
            this.textEdit_Dominio.Size = new Size(300, 26);
            // 
            // _05_Servizio_Step
            // 
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.textEdit_Utente);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEdit_Password);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.textEdit_Dominio);
            this.Name = "_05_Servizio_Step";
            this.ResumeLayout(false);
        }
    }
}
