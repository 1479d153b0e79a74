/*
 * Edits a label's width and height in millimetres, its orientation and its list of variable names
 * in a modal dialog. Esegui keeps the label in Etichetta, fills the controls from it and shows the
 * dialog. OK validates the sizes first and only then writes all four properties into Etichetta, so
 * a rejected size leaves every property unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Taggy.Module.BO;

namespace Taggy.Designer.Forms;

/// <summary>
/// The label's size, orientation and variables. OK writes them into the label; Annulla leaves it as it was.
/// </summary>
public class Form_Proprieta_Etichetta : Form
{
    private Etic_Main Etichetta;

    private System.ComponentModel.IContainer components = null;
    private PanelControl panelControl1;
    private SimpleButton simpleButton_OK;
    private SimpleButton simpleButton_Annulla;
    private LabelControl labelControl1;
    private LabelControl labelControl2;
    private LabelControl labelControl3;
    private LabelControl labelControl4;
    private TextEdit textEdit_Larghezza;
    private TextEdit textEdit_Altezza;
    private ComboBox comboBox_Orientamento;
    private MemoEdit memoEdit_Variabili;

    public Form_Proprieta_Etichetta()
    {
        InitializeComponent();
    }

    public void Esegui(ref Etic_Main etichetta)
    {
        Etichetta = etichetta;
        textEdit_Larghezza.Text = etichetta.Larghezza_mm.ToString(CultureInfo.CurrentCulture);
        textEdit_Altezza.Text = etichetta.Altezza_mm.ToString(CultureInfo.CurrentCulture);
        // The orientation is matched as text against the items "0", "90", "180" and "270"; a value
        // not in that list leaves no item selected.
        comboBox_Orientamento.SelectedItem = etichetta.Orientamento.ToString();
        memoEdit_Variabili.Text = string.Join(Environment.NewLine, etichetta.Variabili);
        ShowDialog();
    }

    private void simpleButton_OK_Click(object sender, EventArgs e)
    {
        // A size that is not a positive number keeps the dialog open.
        if (!float.TryParse(textEdit_Larghezza.Text, out float larghezza) || larghezza <= 0
            || !float.TryParse(textEdit_Altezza.Text, out float altezza) || altezza <= 0)
        {
            MessageBox.Show("Larghezza e Altezza devono essere numeri maggiori di zero");
            return;
        }

        Etichetta.Larghezza_mm = larghezza;
        Etichetta.Altezza_mm = altezza;
        // With no item selected the orientation becomes 0; otherwise the chosen text parses back,
        // so "270" gives 270.
        Etichetta.Orientamento = int.Parse(comboBox_Orientamento.SelectedItem?.ToString() ?? "0");
        // One variable per line; blank lines and repeated names are dropped.
        Etichetta.Variabili = memoEdit_Variabili.Lines.Select(x => x.Trim()).Where(x => x != "").Distinct().ToList();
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
        this.labelControl4 = new LabelControl();
        this.textEdit_Larghezza = new TextEdit();
        this.textEdit_Altezza = new TextEdit();
        this.comboBox_Orientamento = new ComboBox();
        this.memoEdit_Variabili = new MemoEdit();
        this.panelControl1.SuspendLayout();
        this.SuspendLayout();
        // 
        // labelControl1
        // 
        this.labelControl1.Location = new Point(15, 18);
        this.labelControl1.Name = "labelControl1";
        this.labelControl1.Text = "Larghezza (mm)";
        // 
        // textEdit_Larghezza
        // 
        this.textEdit_Larghezza.Location = new Point(140, 15);
        this.textEdit_Larghezza.Name = "textEdit_Larghezza";
        this.textEdit_Larghezza.Size = new Size(120, 26);
        this.textEdit_Larghezza.TabIndex = 0;
        // 
        // labelControl2
        // 
        this.labelControl2.Location = new Point(15, 50);
        this.labelControl2.Name = "labelControl2";
        this.labelControl2.Text = "Altezza (mm)";
        // 
        // textEdit_Altezza
        // 
        this.textEdit_Altezza.Location = new Point(140, 47);
        this.textEdit_Altezza.Name = "textEdit_Altezza";
        this.textEdit_Altezza.Size = new Size(120, 26);
        this.textEdit_Altezza.TabIndex = 1;
        // 
        // labelControl3
        // 
        this.labelControl3.Location = new Point(15, 82);
        this.labelControl3.Name = "labelControl3";
        this.labelControl3.Text = "Orientamento";
        // 
        // comboBox_Orientamento
        // 
        this.comboBox_Orientamento.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboBox_Orientamento.Items.AddRange(new object[] { "0", "90", "180", "270" });
        this.comboBox_Orientamento.Location = new Point(140, 79);
        this.comboBox_Orientamento.Name = "comboBox_Orientamento";
        this.comboBox_Orientamento.Size = new Size(120, 26);
        this.comboBox_Orientamento.TabIndex = 2;
        // 
        // labelControl4
        // 
        this.labelControl4.Location = new Point(15, 114);
        this.labelControl4.Name = "labelControl4";
        this.labelControl4.Text = "Variabili (una per riga)";
        // 
        // memoEdit_Variabili
        // 
        this.memoEdit_Variabili.Location = new Point(15, 136);
        this.memoEdit_Variabili.Name = "memoEdit_Variabili";
        this.memoEdit_Variabili.Size = new Size(330, 120);
        this.memoEdit_Variabili.TabIndex = 3;
        // 
        // panelControl1
        // 
        this.panelControl1.Controls.Add(this.simpleButton_OK);
        this.panelControl1.Controls.Add(this.simpleButton_Annulla);
        this.panelControl1.Dock = DockStyle.Bottom;
        this.panelControl1.Name = "panelControl1";
        this.panelControl1.Padding = new Padding(4);
        this.panelControl1.Size = new Size(360, 44);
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
        // Form_Proprieta_Etichetta
        // 
        this.CancelButton = this.simpleButton_Annulla;
        this.ClientSize = new Size(360, 310);
        this.Controls.Add(this.labelControl1);
        this.Controls.Add(this.textEdit_Larghezza);
        this.Controls.Add(this.labelControl2);
        this.Controls.Add(this.textEdit_Altezza);
        this.Controls.Add(this.labelControl3);
        this.Controls.Add(this.comboBox_Orientamento);
        this.Controls.Add(this.labelControl4);
        this.Controls.Add(this.memoEdit_Variabili);
        this.Controls.Add(this.panelControl1);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Form_Proprieta_Etichetta";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Proprietà etichetta";
        this.panelControl1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
