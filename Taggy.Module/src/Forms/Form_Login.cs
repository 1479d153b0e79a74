/*
 * Shows a modal login dialog and reports whether the entered credentials passed the cloud check.
 * Esegui reads the stored login through Cripto_Helper, fills the three fields, blocks in
 * ShowDialog, and then returns the OK flag. Only the OK button handler sets that flag to true, and
 * only after Cloud_Helper.FaiTutto_Cloud reports no error. The "Crea account" label opens
 * Form_NuovoUtente and copies its result into the fields, which the user can then confirm with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Taggy.Module.BO;
using Taggy.Module.Cloud;

namespace Taggy.Module.Forms
{
    public class Form_Login : Form
    {
        /// <summary>
        /// Becomes true only after a cloud check without errors; Cancel and closing the window
        /// leave it false.
        /// </summary>
        private bool OK;

        private System.ComponentModel.IContainer components = null;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private SimpleButton simpleButton_OK;
        private PanelControl panelControl3;
        private SimpleButton simpleButton_Annulla;
        private LabelControl labelControl4;
        private TextEdit textEdit_Licenza;
        private LabelControl labelControl3;
        private TextEdit textEdit_Password;
        private LabelControl labelControl2;
        private TextEdit textEdit_Utente;
        private LabelControl labelControl1;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;

        public Form_Login()
        {
            InitializeComponent();

            // Uses the running executable's icon, so the dialog shows the same icon as the
            // application.
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
        }

        public bool Esegui()
        {
            string errore = null;
            // Reset so a reused form never returns the result of an earlier run.
            OK = false;
            var login = Cripto_Helper.LeggiFile_Login(ref errore);
            // A file read error ends here without showing the dialog; a null login with no error
            // just leaves the fields empty.
            if (errore != null)
            {
                MessageBox.Show(errore);
                return false;
            }

            this.textEdit_Utente.Text = login?.Utente;
            this.textEdit_Password.Text = login?.Password;
            this.textEdit_Licenza.Text = login?.Licenza;
            // The DialogResult is ignored; the outcome comes only from the OK field that the
            // button handlers set before the form closes.
            ShowDialog();

            return OK;
        }

        /// <summary>
        /// The button's DialogResult is Cancel, so the modal dialog closes either way; Close leaves
        /// OK false.
        /// </summary>
        private void simpleButton_Annulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private async void simpleButton_OK_Click(object sender, EventArgs e)
        {
            this.OK = false;

            // Each field is trimmed before sending, so " mario " is sent as "mario"; a null Text
            // stays null.
            var esito = await Cloud_Helper.FaiTutto_Cloud(new Login_Dati() { Utente = this.textEdit_Utente.Text?.Trim(), Password = this.textEdit_Password.Text?.Trim(), Licenza = this.textEdit_Licenza.Text?.Trim() }, true);
            // Any non-blank error keeps the dialog open with OK still false, so the user can
            // correct the fields and retry.
            if (!string.IsNullOrWhiteSpace(esito.Errore_Tutti))
            {
                MessageBox.Show(esito.Errore_Tutti);
                return;
            }

            // Esegui reads OK only after ShowDialog returns, so it must be set before Close or a
            // successful login would report false.
            this.OK = true;
            this.Close();
        }

        private void Form_Login_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown rather than in the constructor, so typing starts in the user
            // field once the window is visible.
            this.ActiveControl = textEdit_Utente;
        }

        private void labelControl7_MouseClick(object sender, MouseEventArgs e)
        {
            // The using block disposes the new-user form after its Esegui returns.
            using (var frm = new Form_NuovoUtente())
            {
                var nuovo = frm.Esegui();
                // The new-user result overwrites all three fields, so a null result clears them.
                this.textEdit_Utente.Text = nuovo?.Utente;
                this.textEdit_Password.Text = nuovo?.Password;
                this.textEdit_Licenza.Text = nuovo?.Licenza;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A bottom panel docks Annulla to the left and OK to the right. The password field masks
        /// input with '*', and labelControl7 is the blue hand-cursor link wired to MouseClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.panelControl2 = new PanelControl();
            this.simpleButton_OK = new SimpleButton();
            this.panelControl3 = new PanelControl();
            this.simpleButton_Annulla = new SimpleButton();
            this.labelControl4 = new LabelControl();
            this.textEdit_Licenza = new TextEdit();
            this.labelControl3 = new LabelControl();
            this.textEdit_Password = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.textEdit_Utente = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.labelControl6 = new LabelControl();
            this.labelControl7 = new LabelControl();
            this.labelControl8 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Licenza.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Utente.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Controls.Add(this.panelControl3);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new Point(0, 213);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(476, 48);
            this.panelControl1.TabIndex = 7;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.simpleButton_OK);
            this.panelControl2.Dock = DockStyle.Right;
            this.panelControl2.Location = new Point(358, 2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new Padding(4);
            this.panelControl2.Size = new Size(116, 44);
            this.panelControl2.TabIndex = 2;
            // 
            // simpleButton_OK
            // 
            this.simpleButton_OK.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton_OK.Appearance.Options.UseFont = true;
            this.simpleButton_OK.Dock = DockStyle.Fill;
            this.simpleButton_OK.Location = new Point(4, 4);
            this.simpleButton_OK.Name = "simpleButton_OK";
            this.simpleButton_OK.Size = new Size(108, 36);
            this.simpleButton_OK.TabIndex = 0;
            this.simpleButton_OK.Text = "OK";
            this.simpleButton_OK.Click += new EventHandler(this.simpleButton_OK_Click);
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.simpleButton_Annulla);
            this.panelControl3.Dock = DockStyle.Left;
            this.panelControl3.Location = new Point(2, 2);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Padding = new Padding(4);
            this.panelControl3.Size = new Size(116, 44);
            this.panelControl3.TabIndex = 1;
            // 
            // simpleButton_Annulla
            // 
            this.simpleButton_Annulla.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton_Annulla.Appearance.Options.UseFont = true;
            this.simpleButton_Annulla.DialogResult = DialogResult.Cancel;
            this.simpleButton_Annulla.Dock = DockStyle.Fill;
            this.simpleButton_Annulla.Location = new Point(4, 4);
            this.simpleButton_Annulla.Name = "simpleButton_Annulla";
            this.simpleButton_Annulla.Size = new Size(108, 36);
            this.simpleButton_Annulla.TabIndex = 0;
            this.simpleButton_Annulla.Text = "Annulla";
            this.simpleButton_Annulla.Click += new EventHandler(this.simpleButton_Annulla_Click);
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl4.Appearance.Options.UseFont = true;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.labelControl4.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.labelControl4.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.labelControl4.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl4.Location = new Point(19, 123);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(425, 21);
            this.labelControl4.TabIndex = 21;
            this.labelControl4.Text = "Non possiedi un Account?";
            // 
            // textEdit_Licenza
            // 
            this.textEdit_Licenza.Location = new Point(98, 81);
            this.textEdit_Licenza.Name = "textEdit_Licenza";
            this.textEdit_Licenza.Properties.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textEdit_Licenza.Properties.Appearance.Options.UseFont = true;
            this.textEdit_Licenza.Size = new Size(346, 26);
            this.textEdit_Licenza.TabIndex = 17;
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl3.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl3.Location = new Point(19, 84);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(67, 19);
            this.labelControl3.TabIndex = 20;
            this.labelControl3.Text = "Licenza";
            // 
            // textEdit_Password
            // 
            this.textEdit_Password.Location = new Point(98, 49);
            this.textEdit_Password.Name = "textEdit_Password";
            this.textEdit_Password.Properties.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textEdit_Password.Properties.Appearance.Options.UseFont = true;
            this.textEdit_Password.Properties.PasswordChar = '*';
            this.textEdit_Password.Size = new Size(346, 26);
            this.textEdit_Password.TabIndex = 16;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl2.Location = new Point(19, 52);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(67, 19);
            this.labelControl2.TabIndex = 19;
            this.labelControl2.Text = "Password";
            // 
            // textEdit_Utente
            // 
            this.textEdit_Utente.Location = new Point(98, 18);
            this.textEdit_Utente.Name = "textEdit_Utente";
            this.textEdit_Utente.Properties.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textEdit_Utente.Properties.Appearance.Options.UseFont = true;
            this.textEdit_Utente.Size = new Size(346, 26);
            this.textEdit_Utente.TabIndex = 15;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = LabelAutoSizeMode.None;
            this.labelControl1.Location = new Point(19, 20);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(67, 19);
            this.labelControl1.TabIndex = 18;
            this.labelControl1.Text = "Utente";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.labelControl6.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.labelControl6.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.labelControl6.Location = new Point(183, 144);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(192, 19);
            this.labelControl6.TabIndex = 24;
            this.labelControl6.Text = "con licenza Trial di 7 giorni";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl7.Appearance.ForeColor = Color.Blue;
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseForeColor = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.labelControl7.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.labelControl7.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.labelControl7.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.labelControl7.Cursor = Cursors.Hand;
            this.labelControl7.Location = new Point(86, 144);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(91, 19);
            this.labelControl7.TabIndex = 25;
            this.labelControl7.Text = "Crea account";
            this.labelControl7.MouseClick += new MouseEventHandler(this.labelControl7_MouseClick);
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelControl8.Appearance.Options.UseFont = true;
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.labelControl8.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.labelControl8.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.labelControl8.Location = new Point(66, 165);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new Size(334, 19);
            this.labelControl8.TabIndex = 26;
            this.labelControl8.Text = "oppure contatta il produttore per un preventivo";
            // 
            // Form_Login
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(476, 261);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.textEdit_Licenza);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.textEdit_Password);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEdit_Utente);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Login";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Shown += new EventHandler(this.Form_Login_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Licenza.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Utente.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
