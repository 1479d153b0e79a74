/*
 * Models one element placed on a label. It stores two corner points, and its size is derived from
 * them. Unsaved per-corner overrides, when set, replace the stored corners for printing. Each
 * element gets a numeric OID taken from a counter on its Etic_Main, and its rotation is added to
 * the label's own. An image is kept in memory and also as a private Base64 PNG string, which is
 * the only form written to JSON. The image is rebuilt from that string the first time it is read
 * after loading.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Taggy.Module.Forms;
using Taggy.Module.Utility;

namespace Taggy.Module.BO
{
    /// <summary>
    /// A label element. Its saved state is the public properties plus the private Base64 image
    /// string; the JsonIgnore members are derived or used only while running.
    /// </summary>
    public class Etic_Oggetto
    {
        public bool Visibile { get; set; } = true;
        public int Larghezza_Carattere_PercentAlt { get; set; } = 80;
        public float BarCode_LargBarraPiuStretta { get; set; } = 3;
        public float QRCode_DimModulo { get; set; } = 5;
        public string QRCode_PercentErrore { get; set; } = "Q";
        /// <summary>
        /// Backing fields for the stored corners and text. Newtonsoft serializes the properties
        /// that wrap them, not the fields.
        /// </summary>
        private float fX1;
        private float fY1;
        private float fX2;
        private float fY2;
        private string fTesto;


        /// <summary>
        /// The persisted form of Immagine. JsonProperty makes Newtonsoft write and read this
        /// private field. It is set only by the Immagine setter, and only when TIPO is "IM".
        /// </summary>
        [JsonProperty]
        private string Immagine_Base64; // Stringa Base64 dell'immagine

        [JsonIgnore]
        private Image fImmagine; // Oggetto Image non serializzato


        /// <summary>
        /// With a null label, OID keeps its default of 0.
        /// </summary>
        public Etic_Oggetto(Etic_Main e)
        {
            Assegna_OID(e);
        }

        public int OID { get; set; }
        /// <summary>
        /// Takes the label's current counter and then increments it. Example: if Oggetti_OID_Max is
        /// 5, this object gets OID 5 and the counter becomes 6. Calling it again on the same object
        /// gives it a new number and advances the counter again.
        /// </summary>
        public void Assegna_OID(Etic_Main e)
        {
            if (e == null) return;

            OID = e.Oggetti_OID_Max;
            e.Oggetti_OID_Max++;
        }


        public int Orientamento { get; set; }
        /// <summary>
        /// Adds the label's rotation to the element's own, with a null label counting as 0.
        /// Example: label 90 plus element 180 gives 270. The sum is not wrapped here.
        /// </summary>
        public int Orientamento_Totale(Etic_Main e)
        {
            return (e == null ? 0 : e.Orientamento) + Orientamento;
        }
        /// <summary>
        /// Passes the raw sum from Orientamento_Totale to Orientamento_To_ZPL for conversion.
        /// </summary>
        public string Orientamento_Totale_ZPL(Etic_Main e)
        {
            return Utility_Module.Orientamento_To_ZPL(Orientamento_Totale(e));
        }

        public string TIPO { get; set; }

        public float X1
        {
            get { return fX1; }
            set { fX1 = value; }
        }

        public float Y1
        {
            get { return fY1; }
            set { fY1 = value; }
        }

        public float X2
        {
            get { return fX2; }
            set { fX2 = value; }
        }

        public float Y2
        {
            get { return fY2; }
            set { fY2 = value; }
        }


        /// <summary>
        /// Optional print-time corner overrides, not saved. Null means the stored corner is used.
        /// </summary>
        [JsonIgnore]
        public float? X1a { get; set; }
        [JsonIgnore]
        public float? Y1a { get; set; }
        [JsonIgnore]
        public float? X2a { get; set; }
        [JsonIgnore]
        public float? Y2a { get; set; }


        /// <summary>
        /// Effective corner: the override when one is set, otherwise the stored X1. Y1b, X2b and
        /// Y2b follow the same rule.
        /// </summary>
        [JsonIgnore]
        public float X1b
        {
            get
            {
                return X1a ?? X1;
            }
        }

        [JsonIgnore]
        public float Y1b
        {
            get
            {
                return Y1a ?? Y1;
            }
        }

        [JsonIgnore]
        public float X2b
        {
            get
            {
                return X2a ?? X2;
            }
        }

        [JsonIgnore]
        public float Y2b
        {
            get
            {
                return Y2a ?? Y2;
            }
        }


        /// <summary>
        /// Size from the effective corners. Example: X1=10, X2=50, X2a=60 gives 60-10=50. The
        /// result is negative if the second corner lies before the first.
        /// </summary>
        [JsonIgnore]
        public float Width_Stampa
        {
            get
            {
                return X2b - X1b;
            }
        }

        [JsonIgnore]
        public float Height_Stampa
        {
            get
            {
                return Y2b - Y1b;
            }
        }

        /// <summary>
        /// Setting the width keeps X1 and moves X2. Example: X1=10 with Width=30 makes X2=40. The
        /// overrides are not touched, so Width_Stampa can differ from Width.
        /// </summary>
        [JsonIgnore]
        public float Width
        {
            get
            {
                return X2 - X1;
            }
            set
            {
                X2 = X1 + value;
            }
        }

        [JsonIgnore]
        public float Height
        {
            get
            {
                return Y2 - Y1;
            }
            set
            {
                Y2 = Y1 + value;
            }
        }


        /// <summary>
        /// Copies of the corners kept outside serialization, so they are not saved.
        /// </summary>
        [JsonIgnore]
        public float x1_memo { get; set; }

        [JsonIgnore]
        public float y1_memo { get; set; }

        [JsonIgnore]
        public float x2_memo { get; set; }

        [JsonIgnore]
        public float y2_memo { get; set; }


        public float Pen_Width { get; set; }

        public string Testo
        {
            get
            {
                return fTesto;
            }
            set
            {
                fTesto = value;
            }
        }

        /// <summary>
        /// Null until a font is assigned; it is serialized with the rest of the object.
        /// </summary>
        public Font Font { get; set; } = null;

        public string Variabile { get; set; }
        public string Condizione_Visibilita { get; set; }


        [JsonIgnore]
        public Image Immagine
        {
            // Decodes the stored PNG on first access and caches the result. Later reads return the
            // cached image until the setter replaces it.
            get
            {
                if (fImmagine == null && !string.IsNullOrWhiteSpace(Immagine_Base64))
                {
                    // Throws on a string that is not valid Base64, and there is no catch around
                    // this getter.
                    // The stream stays open with the image, as GDI+ may still need it for lazy decoding.
                    byte[] bytes = Convert.FromBase64String(Immagine_Base64);
                    fImmagine = Image.FromStream(new MemoryStream(bytes));
                }
                return fImmagine;
            }
            // The setter always caches the value, but it writes the Base64 form only when TIPO is
            // "IM". For any other type the previous string stays unchanged. TIPO must therefore be
            // set before Immagine for the image to be saved.
            set
            {
                try
                {
                    fImmagine = value;

                    // When TIPO is not "IM", the method returns here, before the Base64 string is
                    // updated.
                    if (TIPO != "IM") return;


                    if (fImmagine == null)
                    {
                        Immagine_Base64 = null;
                    }
                    else
                    {
                        using (var ms = new MemoryStream())
                        {
                            // Salva l'immagine in formato PNG (o un altro formato se preferisci)
                            // Drawing through a new Bitmap lets the image be saved as PNG whatever
                            // its source format.
                            using (Bitmap bmp = new Bitmap(fImmagine))
                            {
                                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            }
                            Immagine_Base64 = Convert.ToBase64String(ms.ToArray());
                        }
                    }


                }
                catch (Exception ex)
                {
                    // Gestisci eccezioni quando l'immagine non può essere caricata: nessuna immagine,
                    // neanche quella salvata prima
                    fImmagine = null;
                    Immagine_Base64 = null;
                }

            }
        }



    }
}
