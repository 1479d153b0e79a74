/*
 * Main designer window. Form_Principale_Shown loads the saved window layout, connects through
 * Utility_Module.Connetti_XPO and reads the designer settings, closing the form if any step
 * reports an error. It then creates classe_Disegno, wires its zoom event and property grid, and
 * puts its drawing panel inside panel_Principale. Ribbon tools, buttons, shortcut keys and
 * property-grid edits are all forwarded to that Disegno instance.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;

using DevExpress.XtraVerticalGrid.Events;

using Taggy.Module.Utility;

namespace Taggy.Designer.Forms;

public partial class Form_Principale : DevExpress.XtraBars.Ribbon.RibbonForm
{
    /// <summary>
    /// Created in Form_Principale_Shown, not in the constructor, and every ribbon, grid and key
    /// handler dereferences it, so they rely on Shown having completed without error.
    /// </summary>
    private classe_Disegno Disegno;

    public Form_Principale()
    {
        InitializeComponent();

        // Uses the icon associated with the running executable as the window icon.
        Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
    }

    private void Form_Principale_Shown(object sender, EventArgs e)
    {
		string Errore = null;


		// ====================

		Utility_Module.Carica_ImpostazioniFinestra("Taggy_Designer", this, true, true, false);

		// ====================

		Utility_Module.Connetti_XPO(ref Errore);
		// A non-null Errore means failure, and the form closes before Disegno is created.
		if ( Errore != null)
		{
			MessageBox.Show(Errore);
			Close();
			return;
		}

		// ----------

		float Larghezza = 0;
		float Altezza = 0;

		Utility_Module.GetMonitorInfo(ref Larghezza, ref Altezza);


		// ====================

		using ( var g = CreateGraphics())
		{
			// The form's Graphics supplies the horizontal and vertical DPI passed to the settings
			// reader, and it is disposed when the using block ends.
			Globale_Module.Impostazioni_Designer = Utility_Module.Leggi_Impostazioni_Designer(ref Errore, g.DpiX, g.DpiY);  // Tengo qui il grafico x risparmiare risorse
			if (Errore != null)
			{
				MessageBox.Show(Errore);
				Close();
				return;
			}
		}


		// ====================

		Disegno = new classe_Disegno(false);
		// Subscribed before the panel is shown so that every zoom change reaches the status label.
		Disegno.ZoomChanged += ZoomAggiornato;
		Disegno.PropertyGridControl1 = propertyGridControl1;

		panel_Principale.Controls.Add(Disegno.Panel_Disegno);

		// ====================

		ribbonControl1.SelectedPage = ribbonPage_Home;

		// Matches the initial Checked state of barCheckItem_Seleziona, so drawing starts in
		// selection mode.
		Disegno.Imposta_Forma(classe_Disegno.enum_Forme.scena);
    }

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
	}

    private void barCheckItem_SelezionaStrumento_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Every tool item shares GroupIndex 1 and this handler, so each change recomputes the mode
        // from the state of the whole group.
        Imposta_Forma();
    }

	private void ZoomAggiornato(float nuovoZoom)
	{
		// For example, nuovoZoom 1.25 becomes "125", with no percent sign, unlike the label's
		// initial "100%".
		labelControl_Zoom.Text = ((int)Math.Round(nuovoZoom * 100)).ToString();
	}

    #region Gestione Form

    private void Imposta_Forma()
    {
        // The order of these checks sets the priority between tools; if none of them is checked,
        // the mode falls through to niente.
        if (barCheckItem_Seleziona.Checked)
        {
            Disegno.Imposta_Forma(classe_Disegno.enum_Forme.scena);
        }
        else
        {
            if (barCheckItem_Rettangolo.Checked)
            {
                Disegno.Imposta_Forma(classe_Disegno.enum_Forme.rettangolo);
            }
            else
            {
                if (barCheckItem_Linea.Checked)
                {
                    Disegno.Imposta_Forma(classe_Disegno.enum_Forme.linea);
                }
                else
                {
                    if (barCheckItem_Testo.Checked)
                    {
                        Disegno.Imposta_Forma(classe_Disegno.enum_Forme.testo);
                    }
                    else
                    {
                        if (barCheckItem_Immagine.Checked)
                        {
                            Disegno.Imposta_Forma(classe_Disegno.enum_Forme.immagine);
                        }
                        else
                        {
                            if (barCheckItem_BarCode.Checked)
                            {
                                Disegno.Imposta_Forma(classe_Disegno.enum_Forme.codice_a_barre);
                            }
                            else
                            {
								if (barCheckItem_QRCode.Checked)
								{
									Disegno.Imposta_Forma(classe_Disegno.enum_Forme.codice_qr);
								}
								else
								{
									Disegno.Imposta_Forma(classe_Disegno.enum_Forme.niente);
								}
                            }
                        }
                    }
                }
            }
        }
    }

	private void barButtonItem_Apri_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		string Errore = null;

		// Failures come back through Errore rather than as exceptions.
		Disegno.Apri_Etichetta(ref Errore);
		if (Errore != null)
		{
			MessageBox.Show(Errore);
		}
	}

	private void barButtonItem_Salva_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		Utility_Module.Salva_Etichetta(Disegno.Etichetta);
	}

	private void barButtonItem_Stampa_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		string Errore = null;


		// Receives the whole Disegno, not only its Etichetta.
		Globale_Module.StampaEtic_Helper.StampaEtichetta_ZplMisto(Disegno, ref Errore);
		if (Errore != null)
		{
			MessageBox.Show(Errore);
		}
	}


    #endregion


	/// <summary>
	/// Also runs when Shown calls Close after a startup error, so the window layout is still saved
	/// in that case.
	/// </summary>
	private void Form_Principale_FormClosing(object sender, FormClosingEventArgs e)
	{
		// ====================

		Utility_Module.Salva_ImpostazioniFinestra("Taggy_Designer", this, false);
	}

	private void propertyGridControl1_CellValueChanged(object sender, CellValueChangedEventArgs e)
	{
		Disegno.PropertyGridControl1_CellValueChanged(e);
	}

	private void Form_Principale_KeyDown(object sender, KeyEventArgs e)
	{
		// KeyPreview lets the form see keys first, and this check keeps the shortcuts from firing
		// while another control, such as the property grid, has focus.
		if (Disegno.Panel_Disegno.Focused)
		{
			switch (e.KeyCode)
			{
                case Keys.A:
                    if (e.Control && !e.Alt && !e.Shift)
                    {
                        Disegno.SelezionaTuttiGliOggetti_Etichetta();
                    }
                    break;

                // Unlike the other shortcuts, Delete ignores modifier keys.
                case Keys.Delete:
                    Disegno.EliminaOggettiEtichetta_Selezionati();
                    break;

                case Keys.C:
                    if (e.Control && !e.Alt && !e.Shift)
                    {
                        Disegno.Copia();
                    }
                    break;

                case Keys.V:
                    if (e.Control && !e.Alt && !e.Shift)
                    {
                        Disegno.Incolla();
                    }
                    break;
            }
		}
	}

	private void barButtonItem_Proprietà_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		Form_Proprieta_Etichetta Frm = new Form_Proprieta_Etichetta();

		// Etichetta is passed by reference, so the dialog may replace it, and the panel is then
		// resized to the label's dimensions.
		Frm.Esegui(ref Disegno.Etichetta);
		Disegno.Dimensiona_PanelDisegno();
	}

	private void barButtonItem_Impostazioni_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
	{
		Form_Impostazioni Frm = new Form_Impostazioni();

		Frm.Esegui();
		Disegno.Dimensiona_PanelDisegno();
		// Forces a repaint after the settings dialog closes.
		Disegno.Panel_Disegno.Invalidate();
	}

	private void propertyGridControl1_Leave(object sender, EventArgs e)
	{
	}

	private void propertyGridControl1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
	{
		var pg = (DevExpress.XtraVerticalGrid.PropertyGridControl)sender;
		// With no focused row there is no field to check, so any value is accepted.
		if (pg.FocusedRow == null)
		{
			return;
		}

		// Only this field is validated. For example, "2.5" fails with "Minimo 3", "abc" or a null
		// value fails with "Devi inserire un numero", and "3" passes; parsing uses the current
		// culture.
		if (pg.FocusedRow.Properties.FieldName == "BarCode_LargBarraPiuStretta")
		{
			if (float.TryParse(e.Value?.ToString(), out float valore))
			{
				if (valore < 3)
				{
					e.Valid = false;
					e.ErrorText = "Minimo 3";
				}
			}
			else
			{
				e.Valid = false;
				e.ErrorText = "Devi inserire un numero";
			}
		}
	}
}
