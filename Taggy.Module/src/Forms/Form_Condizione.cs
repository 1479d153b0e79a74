/*
 * Richiedi fills the variable list, shows the dialog modally and returns the memo text only when
 * the OK handler set the flag before closing. Annulla, Escape or the window's close box all give
 * null. The insert button only edits the memo, so the condition is whatever text the user leaves
 * there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Taggy.Module.Forms
{
    /// <summary>
    /// Builds an element's visibility condition from the label's variables: the chosen variable is
    /// inserted as [Nome] where the cursor is, and the rest is written by hand.
    /// </summary>
    public class Form_Condizione : Form
    {
        /// <summary>
        /// True only when the dialog was closed with OK.
        /// </summary>
        public bool OK { get; private set; }

        private System.ComponentModel.IContainer components = null;
        private PanelControl panelControl1;
        private SimpleButton simpleButton_OK;
        private SimpleButton simpleButton_Annulla;
        private SimpleButton simpleButton_Inserisci;
        private ComboBox comboBox_Variabili;
        private LabelControl labelControl1;
        private MemoEdit memoEdit_Condizione;

        public Form_Condizione()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null list is treated as empty. The memo is not cleared here, so a second call on the
        /// same instance starts from the previous text.
        /// </summary>
        public string Richiedi(List<string> variabili)
        {
            OK = false;
            comboBox_Variabili.Items.Clear();
            foreach (string variabile in variabili ?? new List<string>())
            {
                comboBox_Variabili.Items.Add(variabile);
            }
            // Blocks until the dialog closes, so OK is read only after a button or the close box
            // ends it.
            ShowDialog();
            return OK ? memoEdit_Condizione.Text : null;
        }

        private void simpleButton_Inserisci_Click(object sender, EventArgs e)
        {
            // With no variable chosen, the memo is left untouched.
            if (comboBox_Variabili.SelectedItem == null) return;
            // Replaces the current selection, or inserts at the caret when nothing is selected.
            // For example, choosing Peso gives [Peso].
            memoEdit_Condizione.SelectedText = "[" + comboBox_Variabili.SelectedItem + "]";
            // Gives the focus back to the memo, so the user can keep typing after the inserted
            // name.
            memoEdit_Condizione.Focus();
        }

        private void simpleButton_OK_Click(object sender, EventArgs e)
        {
            // Must be set before Close, because Richiedi reads it as soon as ShowDialog returns.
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
            this.simpleButton_Inserisci = new SimpleButton();
            this.comboBox_Variabili = new ComboBox();
            this.labelControl1 = new LabelControl();
            this.memoEdit_Condizione = new MemoEdit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(12, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Variabile";
            // 
            // comboBox_Variabili
            // 
            this.comboBox_Variabili.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Variabili.Location = new Point(80, 12);
            this.comboBox_Variabili.Name = "comboBox_Variabili";
            this.comboBox_Variabili.Size = new Size(220, 21);
            // 
            // simpleButton_Inserisci
            // 
            this.simpleButton_Inserisci.Location = new Point(310, 10);
            this.simpleButton_Inserisci.Name = "simpleButton_Inserisci";
            this.simpleButton_Inserisci.Size = new Size(90, 26);
            this.simpleButton_Inserisci.Text = "Inserisci";
            this.simpleButton_Inserisci.Click += new EventHandler(this.simpleButton_Inserisci_Click);
            // 
            // memoEdit_Condizione
            // 
            this.memoEdit_Condizione.Location = new Point(12, 45);
            this.memoEdit_Condizione.Name = "memoEdit_Condizione";
            this.memoEdit_Condizione.Size = new Size(388, 110);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButton_OK);
            this.panelControl1.Controls.Add(this.simpleButton_Annulla);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new Padding(4);
            this.panelControl1.Size = new Size(412, 44);
            // 
            // simpleButton_OK
            // 
            this.simpleButton_OK.Dock = DockStyle.Right;
            this.simpleButton_OK.Name = "simpleButton_OK";
            this.simpleButton_OK.Size = new Size(100, 34);
            this.simpleButton_OK.Text = "OK";
            this.simpleButton_OK.Click += new EventHandler(this.simpleButton_OK_Click);
            // 
            // simpleButton_Annulla
            // 
            this.simpleButton_Annulla.DialogResult = DialogResult.Cancel;
            this.simpleButton_Annulla.Dock = DockStyle.Left;
            this.simpleButton_Annulla.Name = "simpleButton_Annulla";
            this.simpleButton_Annulla.Size = new Size(100, 34);
            this.simpleButton_Annulla.Text = "Annulla";
            this.simpleButton_Annulla.Click += new EventHandler(this.simpleButton_Annulla_Click);
            // 
            // Form_Condizione
            // 
            this.AcceptButton = this.simpleButton_OK;
            this.CancelButton = this.simpleButton_Annulla;
            this.ClientSize = new Size(412, 210);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.comboBox_Variabili);
            this.Controls.Add(this.simpleButton_Inserisci);
            this.Controls.Add(this.memoEdit_Condizione);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Condizione";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Condizione Visibilita";
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
