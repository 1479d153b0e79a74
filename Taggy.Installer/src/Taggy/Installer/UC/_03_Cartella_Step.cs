/*
 * Lets the user choose the installation folder and stores it in
 * StatoInstallazione.Cartella_Installazione when the wizard confirms the step. The box starts from
 * the stored folder or, when none is set, from Taggy under Program Files. Sfoglia replaces it with
 * a chosen folder plus Taggy.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Taggy.Module.Utility;

namespace Taggy.Installer.UC
{
    /// <summary>
    /// The installation folder.
    /// </summary>
    public class _03_Cartella_Step : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private LabelControl labelControl1;
        private TextEdit textEdit_Cartella;
        private SimpleButton simpleButton_Sfoglia;

        public _03_Cartella_Step()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            textEdit_Cartella.Text = Classi.StatoInstallazione.Cartella_Installazione
                                     ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Taggy");
        }

        /// <summary>
        /// A folder must be given; it is made by the installation.
        /// </summary>
        public bool Conferma()
        {
            string cartella = textEdit_Cartella.Text?.Trim();
            // The trimmed path must be rooted: C:\Taggy passes and Taggy fails, though a path such
            // as \Taggy also counts as rooted.
            if (string.IsNullOrEmpty(cartella) || !Path.IsPathRooted(cartella))
            {
                MessageBox.Show("Indica il percorso completo della cartella di installazione");
                return false;
            }
            Classi.StatoInstallazione.Cartella_Installazione = cartella;
            return true;
        }

        private void simpleButton_Sfoglia_Click(object sender, EventArgs e)
        {
            string cartella = Utility_Module.Chiedi_Cartella();
            // A null answer leaves the box as it was; otherwise Taggy is appended, so D:\App
            // becomes D:\App\Taggy.
            if (cartella != null) textEdit_Cartella.Text = Path.Combine(cartella, "Taggy");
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
            this.textEdit_Cartella = new TextEdit();
            this.simpleButton_Sfoglia = new SimpleButton();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(20, 30);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Cartella di installazione";
            // 
            // textEdit_Cartella
            // 
            this.textEdit_Cartella.Location = new Point(20, 55);
            this.textEdit_Cartella.Name = "textEdit_Cartella";
            this.textEdit_Cartella.Size = new Size(500, 26);
            // 
            // simpleButton_Sfoglia
            // 
            this.simpleButton_Sfoglia.Location = new Point(530, 53);
            this.simpleButton_Sfoglia.Name = "simpleButton_Sfoglia";
            this.simpleButton_Sfoglia.Size = new Size(100, 28);
            this.simpleButton_Sfoglia.Text = "Sfoglia...";
            this.simpleButton_Sfoglia.Click += new EventHandler(this.simpleButton_Sfoglia_Click);
            // 
            // _03_Cartella_Step
            // 
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.textEdit_Cartella);
            this.Controls.Add(this.simpleButton_Sfoglia);
            this.Name = "_03_Cartella_Step";
            this.ResumeLayout(false);
        }
    }
}
