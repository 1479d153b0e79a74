/*
 * Esegui shows the dialog modally and returns the account built by the OK handler, or null. Each
 * OK click reads this machine's hardware identifiers and sends them to the cloud with the trimmed
 * user and password. A refusal is shown and the dialog stays open; otherwise the new credentials
 * are recorded with the licence from the reply and the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Taggy.Module.BO;
using Taggy.Module.Cloud;
using Taggy.Module.Utility;

namespace Taggy.Module.Forms
{
    /// <summary>
    /// Creates a trial account on the cloud with this machine's hardware identifiers.
    /// </summary>
    public class Form_NuovoUtente : Form
    {
        /// <summary>
        /// The account made; stays null on a cancel or a refusal.
        /// </summary>
        private Login_Dati Nuovo;

        private System.ComponentModel.IContainer components = null;
        private PanelControl panelControl1;
        private SimpleButton simpleButton_OK;
        private SimpleButton simpleButton_Annulla;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private TextEdit textEdit_Utente;
        private TextEdit textEdit_Password;

        public Form_NuovoUtente()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nuovo is reset first, so closing with Annulla, Escape or the close box returns null even
        /// on a reused instance.
        /// </summary>
        public Login_Dati Esegui()
        {
            Nuovo = null;
            ShowDialog();
            return Nuovo;
        }

        private async void simpleButton_OK_Click(object sender, EventArgs e)
        {
            // The identifiers are read again on each click rather than once when the form opens.
            Identificativi_Hardware hw = InfoSistema.Recupera_IdentificativiHardware();
            // The trimmed values sent here are the same ones stored in the returned Login_Dati, so
            // the caller signs in with exactly what the cloud received.
            CreaUtente_Request richiesta = new CreaUtente_Request
            {
                Utente = textEdit_Utente.Text?.Trim(),
                Password = textEdit_Password.Text?.Trim(),
                HDD_SerialNumber = hw.HDD_SerialNumber,
                CPU_ID = hw.CPU_ID,
                Motherboard_SerialNumber = hw.Motherboard_SerialNumber
            };

            CreaUtente_Response esito = await Cloud_Helper.CreaUtenteTrial_Cloud(richiesta);
            // An empty answer is a failure too; the dialog stays open so the user can retry.
            if (esito == null || !string.IsNullOrWhiteSpace(esito.Errore))
            {
                // A null reply has no Errore to show, so a fixed message takes its place.
                MessageBox.Show(esito?.Errore ?? "Nessuna risposta dal servizio");
                return;
            }

            // The licence comes only from the cloud's reply. User and password are the ones the
            // request carried.
            Nuovo = new Login_Dati { Utente = richiesta.Utente, Password = richiesta.Password, Licenza = esito.Licenza };
            Close();
        }

        private void simpleButton_Annulla_Click(object sender, EventArgs e)
        {
            Close();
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
            this.panelControl1 = new PanelControl();
            this.simpleButton_OK = new SimpleButton();
            this.simpleButton_Annulla = new SimpleButton();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.textEdit_Utente = new TextEdit();
            this.textEdit_Password = new TextEdit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(19, 21);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Utente";
            // 
            // textEdit_Utente
            // 
            this.textEdit_Utente.Location = new Point(98, 18);
            this.textEdit_Utente.Name = "textEdit_Utente";
            this.textEdit_Utente.Size = new Size(300, 26);
            this.textEdit_Utente.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(19, 53);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Text = "Password";
            // 
            // textEdit_Password
            // 
            this.textEdit_Password.Location = new Point(98, 50);
            this.textEdit_Password.Name = "textEdit_Password";
            this.textEdit_Password.Properties.PasswordChar = '*';
            this.textEdit_Password.Size = new Size(300, 26);
            this.textEdit_Password.TabIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButton_OK);
            this.panelControl1.Controls.Add(this.simpleButton_Annulla);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new Padding(4);
            this.panelControl1.Size = new Size(420, 44);
            // 
            // simpleButton_OK
            // 
            this.simpleButton_OK.Dock = DockStyle.Right;
            this.simpleButton_OK.Name = "simpleButton_OK";
            this.simpleButton_OK.Size = new Size(108, 34);
            this.simpleButton_OK.Text = "Crea account";
            this.simpleButton_OK.Click += new EventHandler(this.simpleButton_OK_Click);
            // 
            // simpleButton_Annulla
            // 
            this.simpleButton_Annulla.DialogResult = DialogResult.Cancel;
            this.simpleButton_Annulla.Dock = DockStyle.Left;
            this.simpleButton_Annulla.Name = "simpleButton_Annulla";
            this.simpleButton_Annulla.Size = new Size(108, 34);
            this.simpleButton_Annulla.Text = "Annulla";
            this.simpleButton_Annulla.Click += new EventHandler(this.simpleButton_Annulla_Click);
            // 
            // Form_NuovoUtente
            // 
            this.CancelButton = this.simpleButton_Annulla;
            this.ClientSize = new Size(420, 140);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.textEdit_Utente);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEdit_Password);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_NuovoUtente";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Crea account";
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
