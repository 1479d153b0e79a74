/*
 * Esegui shows the dialog modally and, once it closes, returns the outcome held in OK and Errore,
 * which the OK handler sets. A mismatch or a refusal from the cloud keeps the dialog open for
 * another try. On acceptance the new password is written into the very Login_Dati object the
 * caller passed, before the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Taggy.Module.BO;
using Taggy.Module.Cloud;

namespace Taggy.Module.Forms
{
    /// <summary>
    /// Renews an expired password: the new one is asked twice and sent to the cloud.
    /// </summary>
    public class Form_NuovaPassword : Form
    {
        /// <summary>
        /// Set only by an accepted change, and read by Esegui after the dialog closes.
        /// </summary>
        private bool OK;
        /// <summary>
        /// The caller's object itself, so assigning its Password here is what the caller sees
        /// afterwards.
        /// </summary>
        private Login_Dati Dati;
        /// <summary>
        /// Starts as the cancel message. Each refusal replaces it, so a later cancel reports the
        /// last refusal rather than a plain cancel.
        /// </summary>
        private string Errore;

        private System.ComponentModel.IContainer components = null;
        private PanelControl panelControl1;
        private SimpleButton simpleButton_OK;
        private SimpleButton simpleButton_Annulla;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private TextEdit textEdit_Password;
        private TextEdit textEdit_Conferma;

        public Form_NuovaPassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True with the new password in datiLogin once the cloud accepts it; false with err on a refusal
        /// or a cancel.
        /// </summary>
        public bool Esegui(ref Login_Dati datiLogin, ref string err)
        {
            // Resets all three fields, so reusing the same instance does not return the result of
            // an earlier call.
            OK = false;
            Dati = datiLogin;
            Errore = "Form_NuovaPassword.Esegui: cambio password annullato";
            labelControl3.Text = "La password di " + datiLogin?.Utente + " è scaduta: scegline una nuova";
            ShowDialog();
            // The error is cleared only on success. Any other close hands back the message left in
            // Errore.
            err = OK ? null : Errore;
            return OK;
        }

        private async void simpleButton_OK_Click(object sender, EventArgs e)
        {
            // Both boxes are trimmed, so spaces around the password are neither compared nor sent.
            // An empty entry fails the same check as a mismatch.
            string nuova = textEdit_Password.Text?.Trim();
            if (string.IsNullOrEmpty(nuova) || nuova != textEdit_Conferma.Text?.Trim())
            {
                MessageBox.Show("Le due password non coincidono");
                return;
            }

            // The current password from Dati goes with the new one as the credential. Any
            // non-blank answer is taken as the refusal text.
            string esito = await Cloud_Helper.AggiornaPassword_Cloud(Dati.Utente, Dati.Password, nuova, null);
            if (!string.IsNullOrWhiteSpace(esito))
            {
                Errore = "Form_NuovaPassword.Esegui: " + esito;
                MessageBox.Show(esito);
                return;
            }

            // The new password is stored only after the cloud has accepted it, so a refusal leaves
            // the caller's credentials as they were.
            Dati.Password = nuova;
            OK = true;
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
            this.labelControl3 = new LabelControl();
            this.textEdit_Password = new TextEdit();
            this.textEdit_Conferma = new TextEdit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(19, 12);
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(19, 45);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Nuova password";
            // 
            // textEdit_Password
            // 
            this.textEdit_Password.Location = new Point(140, 42);
            this.textEdit_Password.Name = "textEdit_Password";
            this.textEdit_Password.Properties.PasswordChar = '*';
            this.textEdit_Password.Size = new Size(260, 26);
            this.textEdit_Password.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(19, 77);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Text = "Ripeti password";
            // 
            // textEdit_Conferma
            // 
            this.textEdit_Conferma.Location = new Point(140, 74);
            this.textEdit_Conferma.Name = "textEdit_Conferma";
            this.textEdit_Conferma.Properties.PasswordChar = '*';
            this.textEdit_Conferma.Size = new Size(260, 26);
            this.textEdit_Conferma.TabIndex = 1;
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
            this.simpleButton_OK.Text = "OK";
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
            // Form_NuovaPassword
            // 
            this.CancelButton = this.simpleButton_Annulla;
            this.ClientSize = new Size(420, 160);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.textEdit_Password);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEdit_Conferma);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_NuovaPassword";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Nuova password";
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
