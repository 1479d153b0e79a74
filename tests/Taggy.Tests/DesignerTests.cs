/*
 * Drives the designer's main window, its canvas and its dialogs through private fields, simulated
 * mouse events and modal-dialog handlers, then checks the label objects, sizes and settings that
 * result. Tests that need the whole window open it through Apri_Principale, which fixes the screen
 * DPI at 25.4 so that one canvas pixel is one millimetre and drag coordinates read directly as
 * object coordinates. Other tests build a classe_Disegno on its own, without a form. For each
 * dialog that a call shows modally, the answer is registered with Aiuto.Quando_Aperto before that
 * call. Several tests overwrite the shared Globale_Module.Impostazioni_Designer, so they rely on
 * the assembly-wide setting that disables parallel tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using Taggy.Designer.Forms;
using Taggy.Module.BO;
using Taggy.Module.Forms;
using Taggy.Module.Utility;
using Xunit;

namespace Taggy.Tests
{
    /// <summary>Taggy.Designer: its window, canvas and dialogs.</summary>
    public class DesignerTests
    {
        /// <summary>Form_Principale shown, with one pixel per millimetre on the canvas.</summary>
        private static Form_Principale Apri_Principale(out classe_Disegno disegno)
        {
            Form_Principale f = new Form_Principale();
            f.Show();
            // Pumps pending messages so the work queued by showing the window has run before its
            // fields are read.
            Application.DoEvents();
            disegno = Aiuto.Campo<classe_Disegno>(f, "Disegno");
            // Replaced after Show, because Show loads its own settings. At 25.4 dots per inch a
            // pixel is exactly one millimetre, and Dimensiona_PanelDisegno then resizes the canvas
            // to match.
            Globale_Module.Impostazioni_Designer = new Impostazioni_Designer { DPI_SCHERMO_X = 25.4f, DPI_SCHERMO_Y = 25.4f };
            disegno.Dimensiona_PanelDisegno();
            return f;
        }

        /// <summary>
        /// Edits one property row through the DataGridView inside the PropertyGridControl, as a
        /// user typing into it would. The result is EndEdit's answer, which is false when the grid
        /// refuses the value.
        /// </summary>
        private static bool Modifica(PropertyGridControl pgc, string campo, string testo)
        {
            DataGridView dgv = pgc.Controls.OfType<DataGridView>().Single();
            // The grid's rows are looked up by their position among pgc.Rows, with column 1
            // holding the value. An unknown field name gives index -1, and Rows[-1] throws.
            dgv.CurrentCell = dgv.Rows[pgc.Rows.ToList().FindIndex(r => r.Properties.FieldName == campo)].Cells[1];
            dgv.BeginEdit(true);
            dgv.EditingControl.Text = testo;
            // Marks the cell as changed, so EndEdit commits and checks the typed text.
            dgv.NotifyCurrentCellDirty(true);
            return dgv.EndEdit();
        }

        [Fact]
        public void Avvio_ConnetteILDatabase_LeggeIDpi_EMostraUnEtichettaVuota()
        {
            using (Form_Principale f = new Form_Principale())
            {
                // Cleared first, so that a non-null value afterwards proves that startup read the
                // settings itself.
                Globale_Module.Impostazioni_Designer = null;
                f.Show();
                Application.DoEvents();
                classe_Disegno disegno = Aiuto.Campo<classe_Disegno>(f, "Disegno");

                Assert.NotNull(Globale_Module.Impostazioni_Designer);
                Assert.True(Globale_Module.Impostazioni_Designer.DPI_SCHERMO_X > 0);
                Assert.Empty(disegno.Etichetta.Lista_Oggetti);
                Assert.Equal(1f, disegno.Zoom);
                Assert.Contains(disegno.Panel_Disegno, Aiuto.Campo<PanelControl>(f, "panel_Principale").Controls.Cast<Control>());
                Assert.True(Aiuto.Campo<BarCheckItem>(f, "barCheckItem_Seleziona").Checked);
                f.Close();
            }

            // A database that cannot be reached: its message, then the window closes without a canvas.
            string cartella = Globale_Module.Cartella_Comune;
            // Points the common folder at a path that does not exist, so the database connection
            // fails during startup.
            Globale_Module.Cartella_Comune = "/nessuna_cartella";
            try
            {
                using (Form_Principale f = new Form_Principale())
                {
                    // Registered before Show, because the error box opens modally inside Show and
                    // would otherwise block the test.
                    Aiuto.Chiudi_MessageBox();
                    f.Show();
                    Application.DoEvents();
                    Assert.False(f.Visible);
                    Assert.Null(Aiuto.Campo<classe_Disegno>(f, "Disegno"));
                }
            }
            finally
            {
                // Restores the folder and reconnects, even when an assertion fails, so the tests
                // that follow still have a database.
                Globale_Module.Cartella_Comune = cartella;
                string err = null;
                Utility_Module.Connetti_XPO(ref err);
            }
        }

        [Fact]
        public void PulsantiStrumento_SiEscludono_EOgnunoAggiungeIlSuoElemento()
        {
            using (Form_Principale f = Apri_Principale(out classe_Disegno disegno))
            {
                // Each ribbon button paired with the TIPO code of the element that a drag creates
                // while that button is pressed.
                var strumenti = new[] { ("barCheckItem_Linea", "LI"), ("barCheckItem_Rettangolo", "RE"), ("barCheckItem_Testo", "TE"), ("barCheckItem_BarCode", "BC"), ("barCheckItem_QRCode", "QC") };
                // Each drag gets its own strip, 6 high, with 9 between starts: y runs 2, 11, 20,
                // 29, 38.
                int y = 2;
                foreach (var (nome, tipo) in strumenti)
                {
                    Aiuto.Campo<BarCheckItem>(f, nome).PerformClick();
                    // Only the button just clicked is checked, so the tools exclude each other.
                    Assert.Equal(new[] { nome }, Aiuto.Campo<DevExpress.XtraBars.Ribbon.RibbonControl>(f, "ribbonControl1").Items.OfType<BarCheckItem>().Where(x => x.Checked).Select(x => x.Name));

                    Aiuto.Trascina(disegno.Panel_Disegno, 10, y, 40, y + 6);
                    Etic_Oggetto o = disegno.Etichetta.Lista_Oggetti.Last();
                    Assert.Equal(tipo, o.TIPO);
                    // A line keeps Y2 equal to Y1. The first drag, from (10,2) to (40,8), gives a
                    // line at 10,2,40,2, while the other tools keep the full 10,y,40,y+6 box.
                    Assert.Equal(new[] { 10f, y, 40f, tipo == "LI" ? y : y + 6 }, new[] { o.X1, o.Y1, o.X2, o.Y2 });
                    y += 9;
                }
                // Five elements with five different OIDs: each drag creates a new object with its
                // own identity.
                Assert.Equal(5, disegno.Etichetta.Lista_Oggetti.Select(o => o.OID).Distinct().Count());

                // A click on the pressed tool leaves it pressed: the canvas still draws with it.
                Aiuto.Campo<BarCheckItem>(f, "barCheckItem_QRCode").PerformClick();
                Assert.True(Aiuto.Campo<BarCheckItem>(f, "barCheckItem_QRCode").Checked);
                Aiuto.Trascina(disegno.Panel_Disegno, 60, 40, 70, 45);
                // Index 5 is the sixth object, made by the drag after the second click.
                Assert.Equal("QC", disegno.Etichetta.Lista_Oggetti[5].TIPO);
                f.Close();
            }
        }

        [Fact]
        public void Seleziona_SelezionaSpostaERidimensiona()
        {
            Globale_Module.Impostazioni_Designer = new Impostazioni_Designer { DPI_SCHERMO_X = 25.4f, DPI_SCHERMO_Y = 25.4f };
            // Built without a form. The test supplies its own PropertyGridControl so that the
            // selection can be checked.
            classe_Disegno d = new classe_Disegno(false) { PropertyGridControl1 = new PropertyGridControl() };
            d.Imposta_Forma(classe_Disegno.enum_Forme.rettangolo);
            Aiuto.Trascina(d.Panel_Disegno, 10, 10, 30, 20);
            Etic_Oggetto o = d.Etichetta.Lista_Oggetti.Single();
            // Switches to the selection tool. Later drags select, move or resize instead of
            // creating objects.
            d.Imposta_Forma(classe_Disegno.enum_Forme.scena);

            // A drag that starts inside the rectangle moves the whole rectangle by the drag's
            // offset (5,3): 10,10,30,20 becomes 15,13,35,23.
            Aiuto.Trascina(d.Panel_Disegno, 20, 15, 25, 18);
            Assert.Equal(new[] { 15f, 13f, 35f, 23f }, new[] { o.X1, o.Y1, o.X2, o.Y2 });
            Assert.Same(o, d.PropertyGridControl1.SelectedObject);

            // A drag on the corner X2,Y2 moves that corner only.
            Aiuto.Trascina(d.Panel_Disegno, 35, 23, 45, 33);
            Assert.Equal(new[] { 15f, 13f, 45f, 33f }, new[] { o.X1, o.Y1, o.X2, o.Y2 });

            // A click with no movement at 90,45 lands outside the rectangle (15..45 by 13..33) and
            // clears the selection.
            Aiuto.Trascina(d.Panel_Disegno, 90, 45, 90, 45);
            Assert.Null(d.PropertyGridControl1.SelectedObject);
        }

        [Fact]
        public void Proprieta_RigheDelTipo_ModificaRifiutoEdCondizione()
        {
            using (Form_Principale f = Apri_Principale(out classe_Disegno disegno))
            {
                PropertyGridControl pgc = Aiuto.Campo<PropertyGridControl>(f, "propertyGridControl1");
                // Added before drawing, so that Form_Condizione later offers LOTTO in its list.
                disegno.Etichetta.Variabili.Add("LOTTO");
                disegno.Imposta_Forma(classe_Disegno.enum_Forme.codice_a_barre);
                Aiuto.Trascina(disegno.Panel_Disegno, 5, 5, 60, 20);
                Etic_Oggetto o = disegno.Etichetta.Lista_Oggetti.Single();

                // The rows that the grid shows for a barcode element, in this order.
                Assert.Equal(new[] { "X", "Y", "Testo", "Percentuale Larghezza", "Altezza", "Orientamento", "Variabile", "Condizione Visibilita" },
                             pgc.Rows.Select(r => r.Properties.Caption));
                Assert.True(Modifica(pgc, "Testo", "ABC123"));
                Assert.Equal("ABC123", o.Testo);

                // Both a number and a non-number are refused here, and the value stays at its
                // starting 3. The 4 that follows is accepted.
                Assert.False(Modifica(pgc, "BarCode_LargBarraPiuStretta", "2"));
                Assert.False(Modifica(pgc, "BarCode_LargBarraPiuStretta", "tre"));
                Assert.Equal(3f, o.BarCode_LargBarraPiuStretta);
                Assert.True(Modifica(pgc, "BarCode_LargBarraPiuStretta", "4"));
                Assert.Equal(4f, o.BarCode_LargBarraPiuStretta);

                // The condition row opens Form_Condizione, and what it returns is stored.
                DataGridView dgv = pgc.Controls.OfType<DataGridView>().Single();
                Aiuto.Quando_Aperto<Form_Condizione>(fc =>
                {
                    ComboBox variabili = Aiuto.Campo<ComboBox>(fc, "comboBox_Variabili");
                    Assert.Equal(new object[] { "LOTTO" }, variabili.Items.Cast<object>());
                    variabili.SelectedIndex = 0;
                    Aiuto.Clic(fc, "simpleButton_Inserisci");
                    // The insert button has put "[LOTTO]" into the memo. With this text appended,
                    // the condition reads "[LOTTO] = 'A1'".
                    Aiuto.Campo<MemoEdit>(fc, "memoEdit_Condizione").AppendText(" = 'A1'");
                    Aiuto.Clic(fc, "simpleButton_OK");
                });
                // A simulated mouse-down on the value cell of the last row, the condition row. It
                // opens Form_Condizione modally, and the action registered above answers it.
                Aiuto.Chiama(dgv, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(1, pgc.Rows.Count - 1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                Assert.Equal("[LOTTO] = 'A1'", o.Condizione_Visibilita);
                f.Close();
            }
        }

        [Fact]
        public void SelezionaTutto_Copia_Incolla_Elimina()
        {
            classe_Disegno d = new classe_Disegno(false);
            d.Imposta_Forma(classe_Disegno.enum_Forme.rettangolo);
            Aiuto.Trascina(d.Panel_Disegno, 10, 10, 20, 20);
            d.Imposta_Forma(classe_Disegno.enum_Forme.linea);
            Aiuto.Trascina(d.Panel_Disegno, 30, 10, 50, 11);

            // Select all, copy, then paste. The two originals stay at indices 0 and 1, and the
            // pasted copies follow in the same order at 2 and 3, with new OIDs and a different X1.
            d.SelezionaTuttiGliOggetti_Etichetta();
            d.Copia();
            d.Incolla();
            List<Etic_Oggetto> tutti = d.Etichetta.Lista_Oggetti;
            Assert.Equal(4, tutti.Count);
            Assert.Equal(4, tutti.Select(o => o.OID).Distinct().Count());
            Assert.Equal(tutti[0].TIPO, tutti[2].TIPO);
            Assert.NotEqual(tutti[0].X1, tutti[2].X1);

            // The pasted copies are the selection now: Delete removes them and leaves the originals.
            d.EliminaOggettiEtichetta_Selezionati();
            Assert.Equal(new[] { tutti[0], tutti[1] }, d.Etichetta.Lista_Oggetti);
        }

        [Fact]
        public void LaTelaSegueDpiEZoom_LaRotellaSenzaCtrlNonZooma()
        {
            // 254 dpi is 10 pixels per millimetre across, and 127 dpi is 5 pixels per millimetre
            // down.
            Globale_Module.Impostazioni_Designer = new Impostazioni_Designer { DPI_SCHERMO_X = 254f, DPI_SCHERMO_Y = 127f };
            classe_Disegno d = new classe_Disegno(false);
            d.Etichetta.Larghezza_mm = 100;
            d.Etichetta.Altezza_mm = 50;
            d.Dimensiona_PanelDisegno();
            // 100 mm × 10 = 1000 pixels wide and 50 mm × 5 = 250 pixels high, at zoom 1.
            Assert.Equal(new Size(1000, 250), d.Panel_Disegno.Size);

            // One wheel notch (delta 120) without Ctrl leaves the zoom at 1.
            Aiuto.Chiama(d.Panel_Disegno, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
            Assert.Equal(1f, d.Zoom);
        }

        [Fact]
        public void Proprieta_OkScriveNellEtichetta_AnnullaNo()
        {
            Etic_Main etichetta = new Etic_Main();
            Aiuto.Quando_Aperto<Form_Proprieta_Etichetta>(f =>
            {
                Aiuto.Campo<TextEdit>(f, "textEdit_Larghezza").Text = "80";
                Aiuto.Campo<TextEdit>(f, "textEdit_Altezza").Text = "30";
                Aiuto.Campo<ComboBox>(f, "comboBox_Orientamento").SelectedItem = "270";
                // A blank line and a repeated LOTTO: the label keeps LOTTO and SCADENZA once each,
                // in first-seen order.
                Aiuto.Campo<MemoEdit>(f, "memoEdit_Variabili").Text = "LOTTO\r\n\r\nSCADENZA\r\nLOTTO";
                Aiuto.Clic(f, "simpleButton_OK");
            });
            // Esegui shows the dialog modally, and the registered action fills it and presses OK.
            new Form_Proprieta_Etichetta().Esegui(ref etichetta);
            Assert.Equal((80f, 30f, 270), (etichetta.Larghezza_mm, etichetta.Altezza_mm, etichetta.Orientamento));
            Assert.Equal(new[] { "LOTTO", "SCADENZA" }, etichetta.Variabili);

            Aiuto.Quando_Aperto<Form_Proprieta_Etichetta>(f =>
            {
                Aiuto.Campo<TextEdit>(f, "textEdit_Larghezza").Text = "10";
                Aiuto.Clic(f, "simpleButton_Annulla");
            });
            // Cancel discards the 10 typed into the dialog, so the width stays at 80.
            new Form_Proprieta_Etichetta().Esegui(ref etichetta);
            Assert.Equal(80f, etichetta.Larghezza_mm);
        }

        [Fact]
        public void Impostazioni_SalvaIDpiNelDatabase()
        {
            Aiuto.Connetti();
            string err = null;
            // The stored settings are read first, so they can be written back afterwards.
            Impostazioni_Designer prima = Utility_Module.Leggi_Impostazioni_Designer(ref err, 96, 96);
            Globale_Module.Impostazioni_Designer = new Impostazioni_Designer { DPI_SCHERMO_X = 96, DPI_SCHERMO_Y = 96 };
            Aiuto.Quando_Aperto<Form_Impostazioni>(f =>
            {
                Aiuto.Campo<TextEdit>(f, "textEdit_DpiX").Text = "120";
                Aiuto.Campo<TextEdit>(f, "textEdit_DpiY").Text = "110";
                Aiuto.Clic(f, "simpleButton_OK");
            });
            new Form_Impostazioni().Esegui();

            Impostazioni_Designer letto = Utility_Module.Leggi_Impostazioni_Designer(ref err, 1, 1);
            // The earlier values are written back before the assertion, so a failure does not
            // leave the database changed.
            Utility_Module.Scrivi_Impostazioni_Designer(prima, ref err);
            Assert.Equal((120f, 110f), (letto.DPI_SCHERMO_X, letto.DPI_SCHERMO_Y));
        }

        [Fact]
        public void LaPosizioneDellaFinestraTornaAlProssimoAvvio()
        {
            // The canvas is not needed here, so it is discarded. Closing the first window and
            // opening a second one checks that position and size survive between runs.
            using (Form_Principale f = Apri_Principale(out _))
            {
                f.Location = new Point(123, 45);
                f.Size = new Size(900, 600);
                f.Close();
            }
            using (Form_Principale f = Apri_Principale(out _))
            {
                Assert.Equal(new Point(123, 45), f.Location);
                Assert.Equal(new Size(900, 600), f.Size);
                f.Close();
            }
        }
    }
}
