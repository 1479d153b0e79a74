/*
 * Keeps the editing state of one label and turns mouse input into changes to its elements'
 * millimetre coordinates. A mouse press chooses an action from the current tool and the click
 * position (draw, resize a corner handle, or move the selection) and stores it in Azione. Each
 * move recomputes coordinates from the snapshot taken at the press plus the total drag. The
 * release adds the drawn element or refreshes the property grid. Every change of Selezionati goes
 * through Imposta_Selezione, which also updates the grid and repaints. Disegna serves both the
 * screen paint and Crea_Bitmap_Etichetta, and Sto_Stampando switches off the selection and
 * rubber-band overlays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using Newtonsoft.Json;
using QRCoder;
using Taggy.Module.BO;
using ZXing;
using ZXing.Common;

namespace Taggy.Module.Utility
{
    /// <summary>
    /// The label canvas: Panel_Disegno draws Etichetta at the screen DPI of the designer settings times
    /// the zoom; the drawing tools add elements, Seleziona selects, moves and resizes them. Coordinates
    /// are in millimetres, as the ZPL code reads them.
    /// </summary>
    public class classe_Disegno
    {
        /// <summary>
        /// scena is the selection tool and niente ignores clicks. The other values are drawing
        /// tools, mapped to TIPO codes in Aggiungi_Oggetto.
        /// </summary>
        public enum enum_Forme { scena, rettangolo, linea, testo, immagine, codice_a_barre, codice_qr, niente }

        /// <summary>
        /// The drag in progress between mouse down and mouse up.
        /// </summary>
        private enum enum_Azione { nessuna, disegno, spostamento, ridimensionamento }

        /// <summary>
        /// Pen width 1 prints a 3-dot line at 203 DPI (StampaEtichetta_Helper.molt_SpessLinea).
        /// </summary>
        private const float mmPerPenna = 3 * 25.4f / 203f;
        private const float mmPerInch = 25.4f;
        /// <summary>
        /// The size of a corner handle in screen pixels. It is also the hit tolerance, turned into
        /// millimetres by dividing by the current scale.
        /// </summary>
        private const int maniglia_Px = 6;

        /// <summary>
        /// Replaced by Apri_Etichetta. After its size changes, call Dimensiona_PanelDisegno so the
        /// panel matches.
        /// </summary>
        public Etic_Main Etichetta = new Etic_Main();
        public Control Panel_Disegno;
        public PropertyGridControl PropertyGridControl1;
        /// <summary>
        /// When true, Disegna leaves out the selection frames, handles and rubber band. It must be
        /// true while Crea_Bitmap_Etichetta draws a label meant for printing.
        /// </summary>
        public bool Sto_Stampando;
        /// <summary>
        /// Kept between 0.1 and 10 by Panel_MouseWheel.
        /// </summary>
        public float Zoom { get; private set; } = 1;
        public event Action<float> ZoomChanged;

        private enum_Forme Forma = enum_Forme.scena;
        /// <summary>
        /// Readonly and changed in place only by Imposta_Selezione.
        /// </summary>
        private readonly List<Etic_Oggetto> Selezionati = new List<Etic_Oggetto>();
        /// <summary>
        /// Holds clones taken at copy time, so editing or deleting the originals afterwards does
        /// not change what gets pasted.
        /// </summary>
        private List<Etic_Oggetto> Appunti = new List<Etic_Oggetto>();
        private enum_Azione Azione = enum_Azione.nessuna;
        /// <summary>
        /// Both points are in millimetres. Punto_Inizio is fixed at mouse down, and Punto_Attuale
        /// follows the pointer.
        /// </summary>
        private PointF Punto_Inizio;
        private PointF Punto_Attuale;
        /// <summary>
        /// The corner index 0..3 that Angolo uses, for the handle being dragged.
        /// </summary>
        private int Angolo_Ridimensionato;

        public classe_Disegno(bool modalita)
        {
            Panel_Disegno = new Pannello { BackColor = Color.White, Location = new Point(10, 10) };
            // The screen paint passes true, so barcodes and QR codes are shown while editing.
            Panel_Disegno.Paint += (s, e) => Disegna(e.Graphics, Etichetta, Scala(true), Scala(false), true);
            Panel_Disegno.MouseDown += Panel_MouseDown;
            Panel_Disegno.MouseMove += Panel_MouseMove;
            Panel_Disegno.MouseUp += Panel_MouseUp;
            Panel_Disegno.MouseWheel += Panel_MouseWheel;
            // The first size comes from the default label, 100 × 50 mm.
            Dimensiona_PanelDisegno();
        }

        /// <summary>
        /// A panel that takes the focus when clicked, so the form's shortcuts know the canvas is active.
        /// </summary>
        private class Pannello : Panel
        {
            public Pannello()
            {
                // Selectable lets Focus work on a plain panel. Double buffering avoids flicker
                // while a drag repaints on every mouse move.
                SetStyle(ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
                TabStop = true;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // The panel takes the focus before the mouse handlers run, so they already see it
                // as focused.
                Focus();
                base.OnMouseDown(e);
            }
        }

        #region Scala e dimensioni

        /// <summary>
        /// Pixels per millimetre on screen.
        /// </summary>
        private float Scala(bool orizzontale)
        {
            // Without designer settings the defaults of 96 DPI on both axes are used.
            Impostazioni_Designer imp = Globale_Module.Impostazioni_Designer ?? new Impostazioni_Designer();
            // For example, 96 DPI / 25.4 × zoom 1 gives about 3.78 px/mm, and zoom 2 gives about
            // 7.56.
            return (orizzontale ? imp.DPI_SCHERMO_X : imp.DPI_SCHERMO_Y) / mmPerInch * Zoom;
        }

        private PointF In_mm(Point p)
        {
            // Turns a panel pixel position into label millimetres at the current zoom.
            return new PointF(p.X / Scala(true), p.Y / Scala(false));
        }

        public void Dimensiona_PanelDisegno()
        {
            // For example, 100 mm × 3.78 = 377.95, which becomes 378 px. Ceiling keeps the last
            // partial pixel of the label visible.
            Panel_Disegno.Size = new Size((int)Math.Ceiling(Etichetta.Larghezza_mm * Scala(true)), (int)Math.Ceiling(Etichetta.Altezza_mm * Scala(false)));
            Panel_Disegno.Invalidate();
        }

        private void Panel_MouseWheel(object sender, MouseEventArgs e)
        {
            // Only Ctrl+wheel zooms. A plain wheel is left to the container.
            if ((Control.ModifierKeys & Keys.Control) != Keys.Control) return;
            // One notch multiplies or divides by 1.25, so 1 becomes 1.25 and then 1.5625, clamped
            // to 0.1..10.
            Zoom = Math.Max(0.1f, Math.Min(10f, e.Delta > 0 ? Zoom * 1.25f : Zoom / 1.25f));
            Dimensiona_PanelDisegno();
            ZoomChanged?.Invoke(Zoom);
        }

        #endregion

        #region Strumenti e mouse

        public void Imposta_Forma(enum_Forme forma)
        {
            Forma = forma;
            // Changing the tool drops any drag in progress.
            Azione = enum_Azione.nessuna;
            Panel_Disegno.Cursor = forma == enum_Forme.scena || forma == enum_Forme.niente ? Cursors.Default : Cursors.Cross;
        }

        private static RectangleF Rettangolo(Etic_Oggetto o)
        {
            // Normalised because X2 or Y2 may be smaller than X1 or Y1, after a line drawn
            // leftwards or a corner dragged past its opposite.
            return RectangleF.FromLTRB(Math.Min(o.X1, o.X2), Math.Min(o.Y1, o.Y2), Math.Max(o.X1, o.X2), Math.Max(o.Y1, o.Y2));
        }

        /// <summary>
        /// Corners 0..3 of the element: X1Y1, X2Y1, X1Y2, X2Y2.
        /// </summary>
        private static PointF Angolo(Etic_Oggetto o, int angolo)
        {
            // For example, corner 3: 3 % 2 is 1, so X2, and 3 < 2 is false, so Y2.
            return new PointF(angolo % 2 == 0 ? o.X1 : o.X2, angolo < 2 ? o.Y1 : o.Y2);
        }

        private void Panel_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts an action.
            if (e.Button != MouseButtons.Left) return;
            // Both points start equal, so the rubber band starts with zero size.
            Punto_Inizio = Punto_Attuale = In_mm(e.Location);

            if (Forma == enum_Forme.niente) return;
            if (Forma != enum_Forme.scena)
            {
                // A drawing tool only records the start here. The element is added at mouse up.
                Azione = enum_Azione.disegno;
                return;
            }

            // The horizontal scale is used for both axes. At zoom 1 and 96 DPI, 6 px is about 1.59
            // mm.
            float tolleranza = maniglia_Px / Scala(true);
            // Handles exist only with exactly one element selected, as Disegna draws them.
            if (Selezionati.Count == 1)
            {
                for (int angolo = 0; angolo < 4; angolo++)
                {
                    PointF a = Angolo(Selezionati[0], angolo);
                    if (Math.Abs(a.X - Punto_Inizio.X) <= tolleranza && Math.Abs(a.Y - Punto_Inizio.Y) <= tolleranza)
                    {
                        Angolo_Ridimensionato = angolo;
                        // Takes the snapshot before the resize so each move applies the total drag
                        // to the original corner.
                        Memorizza_Selezionati();
                        Azione = enum_Azione.ridimensionamento;
                        return;
                    }
                }
            }

            // LastOrDefault picks the element drawn on top. Inflating by the tolerance lets a
            // zero-width line still be hit.
            Etic_Oggetto colpito = Etichetta.Lista_Oggetti.LastOrDefault(o =>
            {
                RectangleF r = Rettangolo(o);
                r.Inflate(tolleranza, tolleranza);
                return r.Contains(Punto_Inizio);
            });
            if (colpito == null)
            {
                // A click on an empty area clears the selection.
                Imposta_Selezione(new List<Etic_Oggetto>());
                return;
            }
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Ctrl+click toggles the element in a copy of the selection. The remaining
                // selection can still be dragged from the same press.
                List<Etic_Oggetto> nuova = Selezionati.ToList();
                if (!nuova.Remove(colpito)) nuova.Add(colpito);
                Imposta_Selezione(nuova);
            }
            else if (!Selezionati.Contains(colpito))
            {
                // Clicking an element that is already selected keeps a multiple selection, so the
                // whole group moves.
                Imposta_Selezione(new List<Etic_Oggetto> { colpito });
            }
            // Every selected element gets its snapshot, since the move applies one delta to all of
            // them.
            Memorizza_Selezionati();
            Azione = enum_Azione.spostamento;
        }

        private void Memorizza_Selezionati()
        {
            // Moves rebuild positions from this snapshot plus the total delta, rather than adding
            // each event's small delta, so rounding does not build up.
            foreach (Etic_Oggetto o in Selezionati)
            {
                o.x1_memo = o.X1;
                o.y1_memo = o.Y1;
                o.x2_memo = o.X2;
                o.y2_memo = o.Y2;
            }
        }

        private void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            // A mouse moving with no action pending does nothing.
            if (Azione == enum_Azione.nessuna) return;
            Punto_Attuale = In_mm(e.Location);
            // The total offset since mouse down, in millimetres.
            float dx = Punto_Attuale.X - Punto_Inizio.X;
            float dy = Punto_Attuale.Y - Punto_Inizio.Y;
            if (Azione == enum_Azione.spostamento)
            {
                foreach (Etic_Oggetto o in Selezionati)
                {
                    // All four coordinates shift by the same amount, so the element keeps its
                    // size.
                    o.X1 = o.x1_memo + dx;
                    o.X2 = o.x2_memo + dx;
                    o.Y1 = o.y1_memo + dy;
                    o.Y2 = o.y2_memo + dy;
                }
            }
            else if (Azione == enum_Azione.ridimensionamento)
            {
                // A resize only starts with a single selected element, so index 0 is that element.
                Etic_Oggetto o = Selezionati[0];
                // Only the grabbed corner's X and Y move. Dragging past the opposite corner flips
                // the box, which Rettangolo absorbs.
                if (Angolo_Ridimensionato % 2 == 0) o.X1 = o.x1_memo + dx; else o.X2 = o.x2_memo + dx;
                if (Angolo_Ridimensionato < 2) o.Y1 = o.y1_memo + dy; else o.Y2 = o.y2_memo + dy;
            }
            // While drawing, only Punto_Attuale changes, and this repaint moves the rubber band.
            Panel_Disegno.Invalidate();
        }

        private void Panel_MouseUp(object sender, MouseEventArgs e)
        {
            if (Azione == enum_Azione.disegno)
            {
                Punto_Attuale = In_mm(e.Location);
                Aggiungi_Oggetto(Punto_Inizio, Punto_Attuale);
            }
            else if (Azione != enum_Azione.nessuna)
            {
                // A copy is passed because Imposta_Selezione clears Selezionati first.
                // Re-selecting refreshes the property grid with the new coordinates.
                Imposta_Selezione(Selezionati.ToList());
            }
            Azione = enum_Azione.nessuna;
            Panel_Disegno.Invalidate();
        }

        /// <summary>
        /// Adds the element of the current tool over the dragged rectangle. A line is drawn horizontal or
        /// vertical, as the ZPL ^GB box prints it; a click without a drag gives a default size.
        /// </summary>
        private void Aggiungi_Oggetto(PointF da, PointF a)
        {
            // scena and niente have no entry, so those tools add nothing.
            var tipi = new Dictionary<enum_Forme, string>
            {
                { enum_Forme.rettangolo, "RE" }, { enum_Forme.linea, "LI" }, { enum_Forme.testo, "TE" },
                { enum_Forme.immagine, "IM" }, { enum_Forme.codice_a_barre, "BC" }, { enum_Forme.codice_qr, "QC" },
            };
            if (!tipi.ContainsKey(Forma)) return;

            // A drag under 1 mm on both axes counts as a click. The element then gets 20 × 10 mm,
            // or a 20 mm horizontal line.
            if (Math.Abs(a.X - da.X) < 1 && Math.Abs(a.Y - da.Y) < 1)
            {
                a = new PointF(da.X + 20, Forma == enum_Forme.linea ? da.Y : da.Y + 10);
            }

            Etic_Oggetto o = new Etic_Oggetto(null) { TIPO = tipi[Forma], Pen_Width = 1 };
            if (o.TIPO == "LI")
            {
                o.X1 = da.X;
                o.Y1 = da.Y;
                // The longer axis of the drag wins. For example, (10,10) to (40,15) gives 30 ≥ 5,
                // so the line is horizontal and ends at (40,10).
                bool orizzontale = Math.Abs(a.X - da.X) >= Math.Abs(a.Y - da.Y);
                o.X2 = orizzontale ? a.X : da.X;
                o.Y2 = orizzontale ? da.Y : a.Y;
            }
            else
            {
                // The top-left corner goes to X1,Y1, whatever direction the drag went.
                o.X1 = Math.Min(da.X, a.X);
                o.Y1 = Math.Min(da.Y, a.Y);
                o.X2 = Math.Max(da.X, a.X);
                o.Y2 = Math.Max(da.Y, a.Y);
            }

            switch (o.TIPO)
            {
                case "TE":
                    o.Testo = "Testo";
                    o.Font = new Font("Arial", 12);
                    break;
                case "BC":
                    o.Testo = "123456789";
                    break;
                case "QC":
                    o.Testo = "Taggy";
                    break;
                case "IM":
                    // TIPO is already IM, so the picture is kept as Base64 for the file.
                    o.Immagine = Utility_Module.Apri_Immagine();
                    // A cancelled picture dialog adds nothing, and it returns before Assegna_OID
                    // runs.
                    if (o.Immagine == null) return;
                    break;
            }

            // The OID is assigned before the element joins the list and becomes selected.
            o.Assegna_OID(Etichetta);
            Etichetta.Lista_Oggetti.Add(o);
            Imposta_Selezione(new List<Etic_Oggetto> { o });
        }

        #endregion

        #region Selezione, copia e incolla

        private void Imposta_Selezione(List<Etic_Oggetto> selezione)
        {
            // Clear comes first, so callers must pass a list other than Selezionati itself. The
            // grid shows the element only when exactly one is selected.
            Selezionati.Clear();
            Selezionati.AddRange(selezione);
            if (PropertyGridControl1 != null)
            {
                Utility_Module.Imposta_PropertyGridControl(PropertyGridControl1, Etichetta, Selezionati.Count == 1 ? Selezionati[0] : null);
            }
            Panel_Disegno.Invalidate();
        }

        public void SelezionaTuttiGliOggetti_Etichetta()
        {
            Imposta_Selezione(Etichetta.Lista_Oggetti.ToList());
        }

        public void EliminaOggettiEtichetta_Selezionati()
        {
            // Elements are removed by reference, so every selected element leaves the label.
            Etichetta.Lista_Oggetti.RemoveAll(o => Selezionati.Contains(o));
            Imposta_Selezione(new List<Etic_Oggetto>());
        }

        public void Copia()
        {
            Appunti = Selezionati.Select(Clona).ToList();
        }

        /// <summary>
        /// Pastes copies of the copied elements, 2 mm lower and to the right, with new OIDs, and selects them.
        /// </summary>
        public void Incolla()
        {
            List<Etic_Oggetto> incollati = new List<Etic_Oggetto>();
            // Appunti is cloned again on each paste, so every paste gives new objects. Appunti is
            // not shifted, so repeated pastes all land 2 mm from the copied originals.
            foreach (Etic_Oggetto copia in Appunti.Select(Clona))
            {
                copia.X1 += 2;
                copia.X2 += 2;
                copia.Y1 += 2;
                copia.Y2 += 2;
                // The clone carries the original's OID, so it gets a new one here.
                copia.Assegna_OID(Etichetta);
                Etichetta.Lista_Oggetti.Add(copia);
                incollati.Add(copia);
            }
            Imposta_Selezione(incollati);
        }

        private static Etic_Oggetto Clona(Etic_Oggetto o)
        {
            // A JSON round trip: only the members Newtonsoft.Json serialises survive the copy.
            return JsonConvert.DeserializeObject<Etic_Oggetto>(JsonConvert.SerializeObject(o));
        }

        public void PropertyGridControl1_CellValueChanged(CellValueChangedEventArgs e)
        {
            // Any edit in the grid repaints the canvas.
            Panel_Disegno.Invalidate();
        }

        public void Apri_Etichetta(ref string err)
        {
            // When no label comes back, the current one stays and err carries the reason from
            // Utility_Module.
            Etic_Main etichetta = Utility_Module.Apri_Etichetta(null, ref err);
            if (etichetta == null) return;
            Etichetta = etichetta;
            // The selection is cleared because it refers to elements of the old label.
            Imposta_Selezione(new List<Etic_Oggetto>());
            Dimensiona_PanelDisegno();
        }

        #endregion

        #region Disegno

        /// <summary>
        /// A white bitmap of the label at the given DPI with every element in black; barcodes and QR codes
        /// only when conBarcodeQr is true.
        /// </summary>
        public Bitmap Crea_Bitmap_Etichetta(Etic_Main etichetta, float dpiX, float dpiY, bool conBarcodeQr)
        {
            // For example, 100 mm at 203 DPI: 100 / 25.4 × 203 = 799.2, so 799 px. Max(1) keeps a
            // zero-size label from making an empty bitmap.
            Bitmap bmp = new Bitmap(Math.Max(1, (int)Math.Round(etichetta.Larghezza_mm / mmPerInch * dpiX)), Math.Max(1, (int)Math.Round(etichetta.Altezza_mm / mmPerInch * dpiY)));
            bmp.SetResolution(dpiX, dpiY);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The scale is pixels per millimetre at the given DPI, about 7.99 at 203.
                Disegna(g, etichetta, dpiX / mmPerInch, dpiY / mmPerInch, conBarcodeQr);
            }
            return bmp;
        }

        private void Disegna(Graphics g, Etic_Main etichetta, float sx, float sy, bool conBarcodeQr)
        {
            g.Clear(Color.White);
            g.PageUnit = GraphicsUnit.Pixel;
            foreach (Etic_Oggetto o in etichetta.Lista_Oggetti)
            {
                RectangleF r = Rettangolo(o);
                // The element's box, converted from millimetres to device pixels.
                RectangleF px = new RectangleF(r.X * sx, r.Y * sy, r.Width * sx, r.Height * sy);
                // Pen_Width × about 0.375 mm. At 203 DPI one unit is 3 px; on a 96 DPI screen at
                // zoom 1 it is about 1.42 px. It is never thinner than 1 px.
                float penna = Math.Max(1, o.Pen_Width * mmPerPenna * sx);
                switch (o.TIPO)
                {
                    case "RE":
                        // The border alone, as thick as the pen, as ^GB prints it: what lies inside or under it stays.
                        using (GraphicsPath bordo = new GraphicsPath())
                        {
                            // The inner rectangle, shrunk by the pen width, becomes a hole under
                            // the path's default alternate fill, so only the border is filled.
                            bordo.AddRectangle(px);
                            bordo.AddRectangle(RectangleF.Inflate(px, -penna, -penna));
                            g.FillPath(Brushes.Black, bordo);
                        }
                        break;
                    case "LI":
                    case "LS":
                        // As ^GB prints it: a box as long as the line and as thick as the pen.
                        if (px.Width > 0) g.FillRectangle(Brushes.Black, px.X, px.Y, px.Width, penna);
                        else g.FillRectangle(Brushes.Black, px.X, px.Y, penna, px.Height);
                        break;
                    case "TE":
                        Disegna_Testo(g, o, px);
                        break;
                    case "IM":
                        // The picture is stretched to the element's box.
                        if (o.Immagine != null) g.DrawImage(o.Immagine, px);
                        break;
                    case "BC":
                        // Barcodes and QR codes are skipped when the caller asks for a bitmap
                        // without them.
                        if (conBarcodeQr) Disegna_BarCode(g, o, px, sx);
                        break;
                    case "QC":
                        if (conBarcodeQr) Disegna_QRCode(g, o, px, sx);
                        break;
                }
                // The same Selezionati is used for bitmaps, so Sto_Stampando is what keeps
                // selection frames out of them.
                if (!Sto_Stampando && Selezionati.Contains(o))
                {
                    using (Pen tratteggio = new Pen(Color.DodgerBlue) { DashStyle = DashStyle.Dash })
                    {
                        // Max(1) gives a zero-width line a frame that can still be seen.
                        g.DrawRectangle(tratteggio, px.X, px.Y, Math.Max(px.Width, 1), Math.Max(px.Height, 1));
                    }
                    if (Selezionati.Count == 1)
                    {
                        for (int angolo = 0; angolo < 4; angolo++)
                        {
                            PointF a = Angolo(o, angolo);
                            // Handles are centred on the corners and stay 6 px whatever the zoom.
                            g.FillRectangle(Brushes.DodgerBlue, a.X * sx - maniglia_Px / 2f, a.Y * sy - maniglia_Px / 2f, maniglia_Px, maniglia_Px);
                        }
                    }
                }
            }

            // The dotted rubber band appears only while a drawing tool is being dragged.
            if (!Sto_Stampando && Azione == enum_Azione.disegno)
            {
                using (Pen elastico = new Pen(Color.Gray) { DashStyle = DashStyle.Dot })
                {
                    RectangleF r = RectangleF.FromLTRB(Math.Min(Punto_Inizio.X, Punto_Attuale.X) * sx, Math.Min(Punto_Inizio.Y, Punto_Attuale.Y) * sy,
                                                       Math.Max(Punto_Inizio.X, Punto_Attuale.X) * sx, Math.Max(Punto_Inizio.Y, Punto_Attuale.Y) * sy);
                    g.DrawRectangle(elastico, r.X, r.Y, r.Width, r.Height);
                }
            }
        }

        /// <summary>
        /// Sized as Crea_Testo's ZPL: 15% of the box height as margin on each side, the rest as the
        /// character height.
        /// </summary>
        private static void Disegna_Testo(Graphics g, Etic_Oggetto o, RectangleF px)
        {
            if (string.IsNullOrEmpty(o.Testo)) return;
            // For example, a 40 px box gives a 6 px margin and a 28 px character height.
            float margine = px.Height * 0.15f;
            float altezza = px.Height - margine * 2;
            // Boxes too short to leave at least 1 px of text are not drawn.
            if (altezza < 1) return;
            // Only the family and style come from the element's font. The size is replaced by the
            // box-derived height, in pixels.
            using (Font f = new Font(o.Font?.FontFamily ?? FontFamily.GenericSansSerif, altezza, o.Font?.Style ?? FontStyle.Regular, GraphicsUnit.Pixel))
            {
                // Text is drawn without antialiasing, in pure black.
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                g.DrawString(o.Testo, f, Brushes.Black, px.X + margine, px.Y + margine);
            }
        }

        /// <summary>
        /// CODE_128, as ^BC prints it, with the narrowest bar of ^BY (BarCode_LargBarraPiuStretta dots at 203 DPI),
        /// turned by the element's own Orientamento inside its box: turned 90 or 270 the bars are as long as the box is wide.
        /// </summary>
        private static void Disegna_BarCode(Graphics g, Etic_Oggetto o, RectangleF px, float sx)
        {
            // The bar length is the box height, or the box width when the code is turned 90 or 270
            // degrees.
            int altezza = (int)(o.Orientamento == 90 || o.Orientamento == 270 ? px.Width : px.Height);
            if (string.IsNullOrEmpty(o.Testo) || altezza < 1) return;
            // With Width 1, no margin and PureBarcode, the writer returns the bars alone at their
            // smallest width, one pixel per module, before scaling.
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Height = altezza, Width = 1, Margin = 0, PureBarcode = true },
            };
            // For example, a narrowest bar of 2 on screen at 3.78 px/mm gives 0.95, so 1 px. In a
            // 203 DPI bitmap it gives 2.0, so 2 px.
            int modulo = Math.Max(1, (int)Math.Round(o.BarCode_LargBarraPiuStretta * mmPerInch / 203f * sx));
            using (Bitmap codice = writer.Write(o.Testo))
            using (Bitmap barre = new Bitmap(codice.Width * modulo, altezza))
            {
                using (Graphics gb = Graphics.FromImage(barre))
                {
                    // Nearest-neighbour with half-pixel offset widens each one-pixel module to
                    // exactly modulo pixels, with no grey edges.
                    gb.InterpolationMode = InterpolationMode.NearestNeighbor;
                    gb.PixelOffsetMode = PixelOffsetMode.Half;
                    gb.DrawImage(codice, 0, 0, barre.Width, altezza);
                }
                // Rotating by 90 or 270 swaps the bitmap's width and height.
                barre.RotateFlip(o.Orientamento == 90 ? RotateFlipType.Rotate90FlipNone : o.Orientamento == 180 ? RotateFlipType.Rotate180FlipNone
                               : o.Orientamento == 270 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                // Drawn at its own pixel size from the box's top-left corner, not fitted to the
                // box.
                g.DrawImage(barre, px.X, px.Y, barre.Width, barre.Height);
            }
        }

        /// <summary>
        /// QR code with the error level of QRCode_PercentErrore and modules of QRCode_DimModulo dots at 203 DPI, as ^BQ prints it.
        /// </summary>
        private static void Disegna_QRCode(Graphics g, Etic_Oggetto o, RectangleF px, float sx)
        {
            if (string.IsNullOrEmpty(o.Testo)) return;
            QRCodeGenerator.ECCLevel livello;
            // Any value that is not an ECCLevel name or number falls back to level Q.
            if (!Enum.TryParse(o.QRCode_PercentErrore, out livello)) livello = QRCodeGenerator.ECCLevel.Q;
            // The module size is converted from printer dots to pixels the same way as the
            // barcode's narrowest bar.
            int modulo = Math.Max(1, (int)Math.Round(o.QRCode_DimModulo * mmPerInch / 203f * sx));
            using (QRCodeGenerator generatore = new QRCodeGenerator())
            using (QRCodeData dati = generatore.CreateQrCode(o.Testo, livello))
            using (QRCode qr = new QRCode(dati))
            using (Bitmap codice = qr.GetGraphic(modulo, Color.Black, Color.White, false))
            {
                // Like the barcode, it is drawn at its native size rather than scaled to the box.
                g.DrawImage(codice, px.X, px.Y, codice.Width, codice.Height);
            }
        }

        #endregion
    }
}
