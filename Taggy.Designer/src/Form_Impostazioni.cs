/*
 * Edits the designer's horizontal and vertical screen DPI in a modal dialog. Esegui copies the
 * current values from Globale_Module.Impostazioni_Designer into the two text boxes and blocks in
 * ShowDialog. OK parses and checks them, writes them back into that shared object and persists it
 * through Utility_Module.Scrivi_Impostazioni_Designer. Annulla or Esc closes without touching it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Taggy.Module.Utility;

namespace Taggy.Designer.Forms;

/// <summary>
/// The designer settings (the screen DPI), saved in the database on OK.
/// </summary>
public class Form_Impostazioni : Form
{
    private System.ComponentModel.IContainer components = null;
    private PanelControl panelControl1;
    private SimpleButton simpleButton_OK;
    private SimpleButton simpleButton_Annulla;
    private LabelControl labelControl1;
    private LabelControl labelControl2;
    private TextEdit textEdit_DpiX;
    private TextEdit textEdit_DpiY;

    public Form_Impostazioni()
    {
        InitializeComponent();
    }

    public void Esegui()
    {
        // Formatting with the current culture matches float.TryParse in the OK handler, which also
        // uses the current culture, so a fractional value round-trips with the local decimal
        // separator.
        textEdit_DpiX.Text = Globale_Module.Impostazioni_Designer.DPI_SCHERMO_X.ToString(CultureInfo.CurrentCulture);
        textEdit_DpiY.Text = Globale_Module.Impostazioni_Designer.DPI_SCHERMO_Y.ToString(CultureInfo.CurrentCulture);
        ShowDialog();
    }

    private void simpleButton_OK_Click(object sender, EventArgs e)
    {
        string Errore = null;

        // Both values must parse and be above zero: "96" passes, while "0", "-1" or "abc" in
        // either box shows the message and keeps the dialog open with nothing changed.
        if (!float.TryParse(textEdit_DpiX.Text, out float dpiX) || dpiX <= 0
            || !float.TryParse(textEdit_DpiY.Text, out float dpiY) || dpiY <= 0)
        {
            MessageBox.Show("I DPI devono essere numeri maggiori di zero");
            return;
        }

        Globale_Module.Impostazioni_Designer.DPI_SCHERMO_X = dpiX;
        Globale_Module.Impostazioni_Designer.DPI_SCHERMO_Y = dpiY;
        // Errore is set only by this call when the write fails; the message is shown, and the
        // dialog still closes.
        Utility_Module.Scrivi_Impostazioni_Designer(Globale_Module.Impostazioni_Designer, ref Errore);
        if (Errore != null)
        {
            MessageBox.Show(Errore);
        }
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
        this.textEdit_DpiX = new TextEdit();
        this.textEdit_DpiY = new TextEdit();
        this.panelControl1.SuspendLayout();
        this.SuspendLayout();
        // 
        // labelControl1
        // 
        this.labelControl1.Location = new Point(15, 18);
        this.labelControl1.Name = "labelControl1";
        this.labelControl1.Text = "DPI schermo X";
        // 
        // textEdit_DpiX
        // 
        this.textEdit_DpiX.Location = new Point(140, 15);
        this.textEdit_DpiX.Name = "textEdit_DpiX";
        this.textEdit_DpiX.Size = new Size(120, 26);
        this.textEdit_DpiX.TabIndex = 0;
        // 
        // labelControl2
        // 
        this.labelControl2.Location = new Point(15, 50);
        this.labelControl2.Name = "labelControl2";
        this.labelControl2.Text = "DPI schermo Y";
        // 
        // textEdit_DpiY
        // 
        this.textEdit_DpiY.Location = new Point(140, 47);
        this.textEdit_DpiY.Name = "textEdit_DpiY";
        this.textEdit_DpiY.Size = new Size(120, 26);
        this.textEdit_DpiY.TabIndex = 1;
        // 
        // panelControl1
        // 
        this.panelControl1.Controls.Add(this.simpleButton_OK);
        this.panelControl1.Controls.Add(this.simpleButton_Annulla);
        this.panelControl1.Dock = DockStyle.Bottom;
        this.panelControl1.Name = "panelControl1";
        this.panelControl1.Padding = new Padding(4);
        this.panelControl1.Size = new Size(290, 44);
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
        // Form_Impostazioni
        // 
        this.CancelButton = this.simpleButton_Annulla;
        this.ClientSize = new Size(290, 130);
        this.Controls.Add(this.labelControl1);
        this.Controls.Add(this.textEdit_DpiX);
        this.Controls.Add(this.labelControl2);
        this.Controls.Add(this.textEdit_DpiY);
        this.Controls.Add(this.panelControl1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Form_Impostazioni";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Impostazioni";
        this.panelControl1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
