/*
 * Turns a label model into ZPL II text and sends it to a local printer. GeneraZPL produces pure
 * ZPL: it rotates each object's coordinates for the label orientation, then converts each object
 * by its type code. The mixed path renders the whole label as one bitmap, converts it to a ZPL
 * graphic and appends barcodes and QR codes as native fields. The DPI field is shared state:
 * Imposta_Stampante overwrites it before a print and every mm-to-dot conversion reads it. Public
 * methods report failures through a ref err string prefixed with the method name.
 */
using Taggy.Module;
using Taggy.Module.BO;
using DevExpress.Utils;
using Image2ZPL;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using static Taggy.Module.Utility.StampaEtichetta_Helper;

namespace Taggy.Module.Utility
{
    /// <summary>
    /// Classe helper per generazione e stampa di etichette ZPL.
    /// </summary>
    public class StampaEtichetta_Helper
    {
        private const float mmPerInch = 25.4f;
        /// <summary>
        /// Starts at 203 and is replaced through ref by Imposta_Stampante, so a later call on the
        /// same instance, including a direct GeneraZPL, uses the last printer's value.
        /// </summary>
        int DPI = 203;
        /// <summary>
        /// Converts Pen_Width to a ZPL thickness in dots, truncated: a Pen_Width of 1.5 gives
        /// (int)4.5 = 4.
        /// </summary>
        int molt_SpessLinea = 3;
        float margini_Perc = 0.15f; // 15% di margine
        float adattaLarg_FontArial = 0.95f;

        /// <summary>
        /// Stampa etichetta con solo ZPL Puro
        /// </summary>
        /// <param name="etic"></param>
        /// <param name="nomeStampante"></param>
        /// <param name="err"></param>
        public void Stampa_Etichetta_ZPL_Puro(Etic_Main etic, string nomeStampante, ref string err)
        {
            err = null;
            try
            {
                Utility_Module.Imposta_Stampante(ref nomeStampante, ref DPI, ref err);
                // This return still runs finally, so an error reported by Imposta_Stampante also
                // gets the method prefix.
                if (err != null) return;

                // GeneraZPL writes the rotated coordinates back into every object of etic, so
                // printing changes the label model.
                string text = GeneraZPL(etic);

                // Stampa con ZPL
                StampantiHelper.Invia_ZPL_StampanteLocale(nomeStampante, text);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            finally
            {
                if (err != null)
                    err = "StampaEtichetta_Helper.Stampa_Etichetta_ZPL_Puro: " + err;
            }
        }


        /// <summary>
        /// Stampa una etichetta cablata nella classe disegno
        /// </summary>
        /// <param name="err"></param>
        public void StampaEtichetta_ZplMisto(classe_Disegno disegno, ref string err)
        {
            err = null;
            try
            {
                // Passes a null printer name, so the printer is whatever Imposta_Stampante sets
                // through ref. An error from Parte2 comes back already prefixed and gets this
                // method's prefix in front of it.
                StampaEtichetta_ZplMisto_Parte2(disegno,null, ref err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }finally
            {
                if (err != null)
                    err = "StampaEtichetta_Helper.StampaEtichetta_ZplMisto: " + err;
            }
        }
        /// <summary>
        /// Stampa una etichetta cablata passando etichetta e stampante
        /// </summary>
        public void StampaEtichetta_ZplMisto(Etic_Main etichetta, string nomeStampante, ref string err)
        {
            err = null;
            classe_Disegno disegno = null;
            try
            {
                disegno = new classe_Disegno(false);
                disegno.Etichetta = etichetta;

                StampaEtichetta_ZplMisto_Parte2(disegno, nomeStampante, ref err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            finally
            {
                if (err != null)
                    err = "StampaEtichetta_Helper.StampaEtichetta_ZplMisto: " + err;
            }
        }


        #region "Gestione preparaz e stampa ZPL se ci sono immagini,qrcode o barcode"

        private void StampaEtichetta_ZplMisto_Parte2(classe_Disegno disegno,string nomeStampante, ref string err)
        {
            err = null;
            // This is always true here, so the bitmap request receives false and the loop below
            // adds BC and QC objects as native ZPL fields.
            bool conOggettiNonTestuali = true;

            try
            {
                disegno.Sto_Stampando = true;

                // The printer's resolution goes into the DPI field, so the bitmap and the barcode
                // fields below scale alike.
                Utility_Module.Imposta_Stampante(ref nomeStampante, ref DPI, ref err);
                // If the name is still blank, the method stops here with err null, so the caller
                // sees no error and nothing is sent.
                if (err != null || string.IsNullOrWhiteSpace(nomeStampante)) return;

                Bitmap bmpEticDaStampare = disegno.Crea_Bitmap_Etichetta(disegno.Etichetta, DPI, DPI, !conOggettiNonTestuali);

                string text = "^XA" + Environment.NewLine; // Start XA
                // Crea_Immagine rotates this bitmap in place and converts it at 0,0; the bitmap is
                // disposed right after and not reused.
                string immag = Crea_Immagine(bmpEticDaStampare, disegno.Etichetta.Orientamento);
                bmpEticDaStampare.Dispose();
                text = text + immag + Environment.NewLine;

                if (conOggettiNonTestuali)
                {
                    foreach (Etic_Oggetto ogg in disegno.Etichetta.Lista_Oggetti?.Where(x => x.TIPO == "BC" || x.TIPO == "QC"))
                    {
                        // On this path coordinates are rotated per object just before conversion,
                        // and only for BC and QC objects.
                        RuotaCoordinate_SeServe(ogg, disegno.Etichetta);
                        string zplOggetto = ConvertiOggetto(ogg, disegno.Etichetta);
                        if (!string.IsNullOrEmpty(zplOggetto))
                        {
                            text = text + zplOggetto + Environment.NewLine + Environment.NewLine;
                        }
                    }
                }
                text += "^XZ"; // End
                StampantiHelper.Invia_ZPL_StampanteLocale(nomeStampante, text);
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            finally
            {
                disegno.Sto_Stampando = false;
                if (err != null)
                    err = "StampaEtichetta_Helper.StampaEtichetta_ZplMisto_Parte2: " + err;
            }
        }


        #endregion

        #region "Generazione Stringa ZPL"

        /// <summary>
        /// Converts millimetres to dots at the current DPI, truncating: 10 mm at 203 DPI is 10 /
        /// 25.4 * 203 = 79.9, which gives 79.
        /// </summary>
        private int daMMaPix(float mm)
        {
            return (int)(mm / mmPerInch * DPI); // dot per mm
        }

        /// <summary>
        /// Rotation runs over all objects first, then each object is converted in list order.
        /// Unknown type codes yield null and are left out, and each field block is followed by a
        /// blank line.
        /// </summary>
        public string GeneraZPL(Etic_Main etic)
        {

            string text = "^XA" + Environment.NewLine; // Start XA
            RuotaCoordinate_SeServe(etic);

            // Aggiunge ogni oggetto in base al tipo
            foreach (Etic_Oggetto ogg in etic.Lista_Oggetti)
            {
                string zplOggetto = ConvertiOggetto(ogg, etic);
                if (!string.IsNullOrEmpty(zplOggetto))
                {
                    text = text + zplOggetto + Environment.NewLine + Environment.NewLine;
                }
            }
            text += "^XZ"; // End
            return text;
        }


        /// <summary>
        /// LI and LS both produce a line; any other unlisted code returns null so callers skip it.
        /// </summary>
        private string ConvertiOggetto(Etic_Oggetto o, Etic_Main etic)
        {
            switch (o.TIPO)
            {
                case "LI":
                case "LS":
                    return Crea_Linea(o);
                case "RE":
                    return Crea_Rettangolo(o);
                case "TE":
                    return Crea_Testo(o, etic);
                case "BC":
                    return Crea_BarCode(o, etic);
                case "QC":
                    return Crea_QRCode(o, etic);
                case "IM":
                    return Crea_Immagine(o, etic, enum_DaDoveCreare_Immagine.Da_Immagine);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Traduzione coordinate a seconda del tipo oggetto se disegno in orientamento diverso da 0
        /// </summary>
        /// <param name="etic"></param>
        void RuotaCoordinate_SeServe(Etic_Main etic)
        {
            foreach (var ogg in etic.Lista_Oggetti)
            {
                RuotaCoordinate_SeServe(ogg, etic);
            }
        }

        /// <summary>
        /// Traduzione coordinate a seconda del tipo oggetto se disegno in orientamento diverso da 0
        /// </summary>
        /// <param name="ogg"></param>
        /// <param name="etic"></param>
        void RuotaCoordinate_SeServe(Etic_Oggetto ogg, Etic_Main etic)
        {
            // Fills the a-coordinates with the object's corners in the rotated frame. Example at
            // 90 with Altezza_mm 50: X1=10, Y1=5, X2=30, Y2=15 give X1a=45, Y1a=10, X2a=35,
            // Y2a=30, and the swap below reorders X to 35..45.
            switch (etic.Orientamento)
            {
                case 0:
                    ogg.X1a = null; //coordinate "autocalcolate" non mi servono
                    ogg.Y1a = null;
                    ogg.X2a = null;
                    ogg.Y2a = null;                
                    break;
                case 90:
                    ogg.X1a = etic.Altezza_mm - ogg.Y1;
                    ogg.Y1a = ogg.X1;
                    ogg.X2a = etic.Altezza_mm - ogg.Y2;
                    ogg.Y2a = ogg.X2;
                    break;
                case 180:
                    ogg.X1a = etic.Larghezza_mm - ogg.X1;
                    ogg.Y1a = etic.Altezza_mm - ogg.Y1;
                    ogg.X2a = etic.Larghezza_mm - ogg.X2;
                    ogg.Y2a = etic.Altezza_mm - ogg.Y2;
                    break;
                case 270:
                    ogg.X1a = ogg.Y1;
                    ogg.Y1a = etic.Larghezza_mm - ogg.X1;
                    ogg.X2a = ogg.Y2;
                    ogg.Y2a = etic.Larghezza_mm - ogg.X2;
                    break;
                // Any other orientation leaves the a-coordinates as an earlier call set them.
                default:
                    
                    break;
            }

            // Reorders each pair so the first value is the smaller; a null on either side makes
            // the lifted comparison false, so no swap happens.
            if (ogg.X1a != null && ogg.X1a > ogg.X2a)
            {
                var t = ogg.X1a;
                ogg.X1a = ogg.X2a;
                ogg.X2a = t;
            }
            if (ogg.Y1a != null &&  ogg.Y1a > ogg.Y2a)
            {
                var t = ogg.Y1a;
                ogg.Y1a = ogg.Y2a;
                ogg.Y2a = t;
            }
        }

        private string Crea_Testo(Etic_Oggetto o, Etic_Main etic)
        {
            // The character width uses the full height, before the margins are taken off. Example
            // at 203 DPI: a 10 mm box is 79 dots, the margin is (int)(79*0.15)=11 and the printed
            // height is 79-22=57. With Larghezza_Carattere_PercentAlt 50 the width is
            // (int)(0.79*50*0.95)=37.
            int altezzaTesto = daMMaPix(o.Y2 - o.Y1);
            int margine = (int)(altezzaTesto * margini_Perc);
            int larghezzaCarattere = (int)((altezzaTesto / 100f) * o.Larghezza_Carattere_PercentAlt * adattaLarg_FontArial);

            int X1p = daMMaPix(o.X1b) + margine;
            int Y1p = daMMaPix(o.Y1b) + margine;
            altezzaTesto -= margine * 2;

            string ret = "^FO" + X1p + "," + Y1p + Environment.NewLine;
            string fontFamily = "0";
            // ^A selects font 0 with the label's ZPL orientation, followed by the height and width
            // in dots.
            ret += "^A" + fontFamily + etic.Orientamento_ZPL + "," + altezzaTesto + "," + larghezzaCarattere + Environment.NewLine;
            ret += "^FD" + o.Testo + Environment.NewLine;
            ret += "^FS";
            return ret;
        }

        private string Crea_BarCode(Etic_Oggetto o, Etic_Main etic)
        {
            int X1p = daMMaPix(o.X1b);
            int Y1p = daMMaPix(o.Y1b);
            // The height comes from the unrotated Y1..Y2 span, while the origin uses X1b,Y1b.
            int H = daMMaPix(o.Y2 - o.Y1);

            // An element turned 90 or 270 takes its bar height from the X span instead of the Y span.
            if (o.Orientamento == 90 || o.Orientamento == 270)
            {
                H = daMMaPix(o.X2 - o.X1); 
            }
            string ret = "^FO" + X1p + "," + Y1p + Environment.NewLine;
            // Scales the narrowest-bar value from 203 DPI to the current DPI with truncation, e.g.
            // 3 at 300 DPI gives 4.
            int Larg1Barra = (int)(o.BarCode_LargBarraPiuStretta * DPI / 203);
            ret += "^BY" + Larg1Barra + ",2," + H + Environment.NewLine;//width 2 ok semrpe
            // ^BC is Code 128 with the object's combined orientation, height H, and N so no
            // human-readable line is printed.
            ret += "^BC" + o.Orientamento_Totale_ZPL(etic) + "," + H + ",N" + Environment.NewLine;
            ret += "^FD" + o.Testo + Environment.NewLine;
            ret += "^FS";
            return ret;
        }

        private string Crea_QRCode(Etic_Oggetto o, Etic_Main etic)
        {
            int X1p = daMMaPix(o.X1b);
            int Y1p = daMMaPix(o.Y1b);

            string ret = "^BY2,2,0" + Environment.NewLine;
            ret += "^FO" + X1p + "," + Y1p + Environment.NewLine;
            ret += "^BQ" + etic.Orientamento_ZPL + ",2," + o.QRCode_DimModulo + Environment.NewLine; // Model 2
            // In QR field data the first character is the error-correction level and A selects
            // automatic input, so QRCode_PercentErrore must hold a level letter the printer
            // accepts.
            ret += "^FD" + o.QRCode_PercentErrore + "A," + o.Testo + Environment.NewLine;
            ret += "^FS";
            return ret;
        }

        private string Crea_Linea(Etic_Oggetto o)
        {
            int X1p = daMMaPix(o.X1b);
            int Y1p = daMMaPix(o.Y1b);
            int X2p = daMMaPix(o.X2b);
            int Y2p = daMMaPix(o.Y2b);


            if (X1p > X2p)
            {
                int t = X2p;
                X2p = X1p;
                X1p = t;
            }
            if (Y1p > Y2p)
            {
                int t = Y2p;
                Y2p = Y1p;
                Y1p = t;
            }

            string spessore = ((int)(o.Pen_Width * molt_SpessLinea)).ToString();
            string ret = null;
            // Any line whose X ends differ is drawn horizontally at Y1p, with width X2p-X1p and
            // the thickness as its height. Only equal X ends give a vertical line, of height
            // Y2p-Y1p.
            if (X2p != X1p)
            {
                ret += "^FO" + X1p + "," + Y1p + Environment.NewLine;
                ret += "^GB" + (X2p - X1p) + "," + spessore + "," + spessore + ",B,0" + Environment.NewLine;
            }
            else
            {
                ret += "^FO" + X1p + "," + Y1p + Environment.NewLine;
                ret += "^GB" + spessore + "," + (Y2p - Y1p) + "," + spessore + ",B,0" + Environment.NewLine;
            }
            ret += "^FS";
            return ret;
        }

        private string Crea_Rettangolo(Etic_Oggetto o)
        {
            int X1p = daMMaPix(o.X1b);
            int Y1p = daMMaPix(o.Y1b);
            // The box size comes from Width_Stampa and Height_Stampa in millimetres, and the
            // border uses the same Pen_Width multiplier as lines.
            int WidthP = daMMaPix(o.Width_Stampa);
            int HeightP = daMMaPix(o.Height_Stampa);
            string ret = null;
            string spessore = ((int)(o.Pen_Width * molt_SpessLinea)).ToString();
            ret += "^FO" + X1p + "," + Y1p + Environment.NewLine;
            ret += "^GB" + WidthP + "," + HeightP + "," + spessore + Environment.NewLine;
            ret += "^FS";
            return ret;
        }

        private enum enum_DaDoveCreare_Immagine { Da_Immagine, Da_Testo };
        private string Crea_Immagine(Etic_Oggetto o, Etic_Main etic, enum_DaDoveCreare_Immagine daDoveCreare_Immagine = enum_DaDoveCreare_Immagine.Da_Immagine)
        {
            Bitmap img = (Bitmap)o.Immagine;

            if (daDoveCreare_Immagine == enum_DaDoveCreare_Immagine.Da_Testo)
            {
                img = StringToBitmap(o, o.Font);
            }

            // The rotation is applied to this copy, so the object's own image stays unchanged.
            using (Bitmap bmp = new Bitmap(img))
            {
                #region ROTTAZIONE IMMAGINE
                switch (etic.Orientamento)
                {
                    case 90:
                        bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 180:
                        bmp.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 270:
                        bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
                #endregion
                int x1 = daMMaPix(o.X1b);
                int y1 = daMMaPix(o.Y1b);
                int width = daMMaPix(o.Width_Stampa);
                int height = daMMaPix(o.Height_Stampa);
                // The rotated copy is stretched to the print size in dots, e.g. 20 mm by 10 mm at
                // 203 DPI gives 159 by 79.
                using (Bitmap resized = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(resized))
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.DrawImage(bmp, 0, 0, width, height);
                    }
                    return Image2ZPL.Convert.BitmapToZPLII(resized, x1, y1) + "^FS";
                }
            }
        }

        /// <summary>
        /// Rotates the caller's bitmap in place and places it at 0,0, so a full-label graphic
        /// starts at the label's top-left.
        /// </summary>
        private string Crea_Immagine(Bitmap bmp, int orientamento)
        {
            #region ROTTAZIONE IMMAGINE
            switch (orientamento)
            {
                case 90:
                    bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    bmp.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                default:
                    break;
            }
            #endregion

            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, 0, 0);
                return Image2ZPL.Convert.BitmapToZPLII(bmp, 0, 0) + "^FS";
            }
        }

        /// <summary>
        /// Measures the text on a 1x1 scratch bitmap and rounds the size up so no glyph is clipped.
        /// It then draws black text on white at the top-left; the caller owns the returned bitmap.
        /// </summary>
        private Bitmap StringToBitmap(Etic_Oggetto ogg, Font f)
        {
            SizeF textSize;

            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g2 = Graphics.FromImage(bmp))
            {
                g2.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit; // Migliore per bitmap B/N     
                textSize = g2.MeasureString(ogg.Testo, f);
            }

            // Arrotondiamo per evitare perdita di dimensioni
            int width = (int)Math.Ceiling(textSize.Width);
            int height = (int)Math.Ceiling(textSize.Height);

            // Crea Bitmap finale
            Bitmap bmpFinale = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmpFinale))
            {
                g.Clear(Color.White);
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                // This later assignment replaces the single-bit hint above, so the text is drawn
                // antialiased.
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                g.DrawString(ogg.Testo, f, Brushes.Black, PointF.Empty);
            }

            return bmpFinale;
        }

        #endregion

    }



}
