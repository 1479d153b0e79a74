/*
 * Exercise the label module: ZPL generation from a label model that has one element of each type,
 * and printing to a local CUPS queue whose spooled jobs are read back from a folder. Further tests
 * cover sending ZPL over TCP, the cloud calls and their refusals, encrypted login and printer
 * files, the editor and service exchange in a database, and saving, reopening and drawing labels.
 * Several tests share state on disk and in statics, such as the saved login file, the spool folder
 * and the cloud client field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Taggy.Module.BO;
using DevExpress.XtraEditors;
using Taggy.Module.Cloud;
using Taggy.Module.Forms;
using Taggy.Module.Utility;
using Xunit;

namespace Taggy.Tests
{
    /// <summary>Taggy.Module's public calls and the label model.</summary>
    public class ModuleTests
    {
        /// <summary>
        /// Builds a 100 x 50 mm label with one element per type code, all in the same 10,5 to 30,15
        /// mm box with pen width 2, so ZPL positions can be predicted. The line is made flat by
        /// setting Y2 equal to Y1, the text gets a bold font, and the image gets a 4 x 2 bitmap
        /// with one black pixel.
        /// </summary>
        private static Etic_Main Etichetta_DiOgniTipo()
        {
            Etic_Main e = new Etic_Main { Larghezza_mm = 100, Altezza_mm = 50 };
            Bitmap punto = new Bitmap(4, 2);
            punto.SetPixel(1, 1, Color.Black);
            foreach (string tipo in new[] { "LI", "RE", "TE", "IM", "BC", "QC" })
            {
                Etic_Oggetto o = new Etic_Oggetto(e) { TIPO = tipo, X1 = 10, Y1 = 5, X2 = 30, Y2 = 15, Pen_Width = 2, Testo = "T" + tipo };
                if (tipo == "LI") o.Y2 = 5;
                if (tipo == "TE") o.Font = new Font("DejaVu Sans", 14, FontStyle.Bold);
                if (tipo == "IM") o.Immagine = punto;
                e.Lista_Oggetti.Add(o);
            }
            return e;
        }

        /// <summary>
        /// Finds the newest job written after the given time in the queue's spool folder, taken
        /// from TAGGY_SPOOL or a fixed default. It reads the job as code page 850 so accented
        /// characters compare as sent. The assertion fails the test when no job arrived.
        /// </summary>
        private static string Ultimo_Lavoro(string stampante, DateTime dopo)
        {
            string cartella = Path.Combine(Environment.GetEnvironmentVariable("TAGGY_SPOOL") ?? "/var/spool/taggy", stampante);
            FileInfo file = new DirectoryInfo(cartella).GetFiles().Where(f => f.LastWriteTimeUtc >= dopo).OrderBy(f => f.LastWriteTimeUtc).LastOrDefault();
            Assert.NotNull(file);
            return File.ReadAllText(file.FullName, Encoding.GetEncoding(850));
        }

        [Fact]
        public void GeneraZPL_UnCampoPerTipo()
        {
            string zpl = new StampaEtichetta_Helper().GeneraZPL(Etichetta_DiOgniTipo());
            // 203 DPI: 10 mm = 79 dots, 5 mm = 39, 30 mm = 239, 20 mm wide = 159, 10 mm high = 79; pen 2 = 6 dots.
            // The bars are as tall as the box; turned 90 on its own, as long as the box is wide.
            Assert.StartsWith("^XA", zpl);
            Assert.EndsWith("^XZ", zpl);
            // The flat line is a ^GB box whose height and border both equal the pen's 6 dots. The
            // rectangle keeps the box's 159 by 79 size with the same 6-dot border.
            Assert.Contains("^FO79,39" + Environment.NewLine + "^GB160,6,6,B,0", zpl);
            Assert.Contains("^FO79,39" + Environment.NewLine + "^GB159,79,6", zpl);
            // The text origin is 90,50 rather than the box corner 79,39, and the font is given as
            // height 57 by width 60.
            Assert.Contains("^FO90,50" + Environment.NewLine + "^A0N,57,60" + Environment.NewLine + "^FDTTE", zpl);
            // The image is embedded as an ASCII ^GFA graphic at the box corner, on the same line
            // as its ^FO.
            Assert.Contains("^FO79,39^GFA,", zpl);
            // The bar height is the box's 79 dots, and the N after it turns off the human-readable
            // line.
            Assert.Contains("^BY3,2,79" + Environment.NewLine + "^BCN,79,N" + Environment.NewLine + "^FDTBC", zpl);
            // The QR code uses model 2 at magnification 5. Its data starts with Q for the error
            // correction level and A for automatic input.
            Assert.Contains("^BQN,2,5" + Environment.NewLine + "^FDQA,TQC", zpl);
            Etic_Main girata = Etichetta_DiOgniTipo();
            girata.Lista_Oggetti.Single(o => o.TIPO == "BC").Orientamento = 90;
            Assert.Contains("^BCR,159,N", new StampaEtichetta_Helper().GeneraZPL(girata));
        }

        [Theory]
        [InlineData(90, "^FO279,79", "^BCR,79,")]
        [InlineData(180, "^FO559,279", "^BCI,79,")]
        [InlineData(270, "^FO39,559", "^BCB,79,")]
        public void GeneraZPL_RuotaLeCoordinate(int orientamento, string origine, string barcode)
        {
            Etic_Main e = Etichetta_DiOgniTipo();
            e.Orientamento = orientamento;
            // Only the barcode is kept, so every origin in the output belongs to it.
            e.Lista_Oggetti.RemoveAll(o => o.TIPO != "BC");
            string zpl = new StampaEtichetta_Helper().GeneraZPL(e);
            Assert.Contains(origine + Environment.NewLine + "^BY3", zpl);
            Assert.Contains(barcode, zpl);
        }

        [Fact]
        public void StampaMista_BitmapEdCampiNativi_AllaStampante()
        {
            // The start time is taken a second early so a job stamped at almost the same moment
            // still passes the >= filter in Ultimo_Lavoro.
            DateTime prima = DateTime.UtcNow.AddSeconds(-1);
            string err = null;
            Globale_Module.StampaEtic_Helper.StampaEtichetta_ZplMisto(Etichetta_DiOgniTipo(), "Taggy_ZPL", ref err);
            Assert.Null(err);
            string zpl = Ultimo_Lavoro("Taggy_ZPL", prima);
            Assert.StartsWith("^XA", zpl);
            // The drawn part of the label goes out as a graphic placed at the label's corner.
            Assert.Contains("^FO0,0^GFA,", zpl);
            // The CUPS queue reports 200 DPI: the barcode lies where the bitmap does, 10 mm = 78 dots.
            Assert.Contains("^FO78,39" + Environment.NewLine + "^BY2,2,78" + Environment.NewLine + "^BCN,78,", zpl);
            Assert.Contains("^BQN,2,5", zpl);
            Assert.EndsWith("^XZ", zpl);
            // Splitting on ^GFA and subtracting one counts its occurrences. A count of one means
            // the image element travels inside that single graphic and not as a field of its own.
            Assert.Equal(1, zpl.Split(new[] { "^GFA" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void StampaZplPuro_AllaStampante()
        {
            DateTime prima = DateTime.UtcNow.AddSeconds(-1);
            string err = null;
            Etic_Main e = Etichetta_DiOgniTipo();
            // Only the rectangle and the text are kept, and the text is given an accented
            // character to test the encoding.
            e.Lista_Oggetti.RemoveAll(o => o.TIPO != "RE" && o.TIPO != "TE");
            e.Lista_Oggetti.Single(o => o.TIPO == "TE").Testo = "Caffè";
            new StampaEtichetta_Helper().Stampa_Etichetta_ZPL_Puro(e, "Taggy_ZPL", ref err);
            Assert.Null(err);
            // The CUPS queue reports 200 DPI: 10 mm = 78 dots. Accented text goes in the printer's code page 850.
            string zpl = Ultimo_Lavoro("Taggy_ZPL", prima);
            Assert.Contains("^FO78,39", zpl);
            Assert.Contains("^FDCaffè", zpl);

            // A name that is not one of this machine's printers is refused, and no job is left.
            Assert.False(StampantiHelper.Invia_ZPL_StampanteLocale("Nessuna_Coda", "^XA^XZ"));
            // The check passes when the folder was never created or holds nothing written since
            // the test began.
            string cartella = Path.Combine(Environment.GetEnvironmentVariable("TAGGY_SPOOL") ?? "/var/spool/taggy", "Nessuna_Coda");
            Assert.False(Directory.Exists(cartella) && Directory.GetFiles(cartella).Any(x => File.GetLastWriteTimeUtc(x) >= prima));
        }

        [Fact]
        public void Image2ZPL_BitmapPiccolo_ByteDelCampoGFA()
        {
            using (Bitmap bmp = new Bitmap(10, 2))
            {
                // A new bitmap starts transparent, so it is cleared to white first, leaving only
                // the set pixels different.
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                bmp.SetPixel(0, 0, Color.Black);
                bmp.SetPixel(9, 0, Color.Black);
                bmp.SetPixel(7, 1, Color.FromArgb(100, 100, 100));
                bmp.SetPixel(8, 1, Color.FromArgb(200, 200, 200));
                // The three numbers after ^GFA are total bytes, field bytes and bytes per row. 10
                // pixels round up to 2 bytes a row, and 2 rows give 4 bytes. The hex data follows,
                // and the field sits at the requested 3,4.
                Assert.Equal("^FO3,4^GFA,4,4,2,8040" + "0100", Image2ZPL.Convert.BitmapToZPLII(bmp, 3, 4));
            }
        }

        [Fact]
        public void InviaZplInRete_ArrivaAlDestinatario()
        {
            // Port 0 lets the system choose a free port, which is read back from the bound
            // endpoint.
            TcpListener ascolto = new TcpListener(IPAddress.Loopback, 0);
            ascolto.Start();
            int porta = ((IPEndPoint)ascolto.LocalEndpoint).Port;
            // The listener accepts on another task and reads until the sender closes the
            // connection, so its result is complete only once sending has finished.
            Task<string> ricevuto = Task.Run(() =>
            {
                using (TcpClient c = ascolto.AcceptTcpClient())
                using (StreamReader r = new StreamReader(c.GetStream(), Encoding.GetEncoding(850)))
                    return r.ReadToEnd();
            });
            // The payload holds an accented character and the reader decodes it as code page 850.
            // Equality therefore shows the bytes went out in that code page.
            StampantiHelper.Invia_ZPL_StampanteRete("^XA^FDcaffè^FS^XZ", "127.0.0.1", porta);
            Assert.Equal("^XA^FDcaffè^FS^XZ", ricevuto.Result);
            ascolto.Stop();
        }

        [Fact]
        public void ElencaStampanti_TrovaLaCodaCups()
        {
            // Single fails if the queue is missing or listed more than once.
            InfoStampante s = StampantiHelper.ElencaStampanti().Single(x => x.Nome == "Taggy_ZPL");
            Assert.True(s.Locale);
            Assert.False(s.DiRete);
            Assert.Equal("Taggy_ZPL", s.PercorsoCompleto);
            Assert.Equal("socket://127.0.0.1:9100", s.Porta);
        }

        [Fact]
        public void Controlla_SenzaAccesso_EConAccessoRifiutato()
        {
            string err = null;
            // The login file is removed first, so no sign-in saved by another test remains.
            Cripto_Helper.CancellaFile_Login(ref err);
            Assert.Contains("Utente non loggato", Aiuto.Attendi(() => Cloud_Helper.Controlla(true)));

            // With a saved sign-in the service is asked; its refusal comes back, and the local files are gone.
            Cripto_Helper.SalvaFile_Login("mario", "segreta", "LIC-1", ref err);
            Cripto_Helper.SalvaFile_Stampanti(new List<L_STAMPANTI> { new L_STAMPANTI { NOME_INTERNO = "A" } }, ref err);
            Assert.Null(err);
            Assert.Contains("Accesso negato", Aiuto.Attendi(() => Cloud_Helper.Controlla(true)));
            Assert.False(File.Exists(Cripto_Helper.File_Login));
            Assert.Null(Cripto_Helper.LeggiFile_Stampanti(ref err));

            // An answer with an empty body, as from a server error, is a login error.
            FieldInfo campo = typeof(Cloud_Helper).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static);
            object client = campo.GetValue(null);
            campo.SetValue(null, new HttpClient(new Risposta_Vuota()) { BaseAddress = new Uri("http://127.0.0.1/") });
            try
            {
                // With that client, FaiTutto_Cloud puts the message into Errore_Login instead of
                // throwing.
                Assert.Equal("Nessuna risposta dal servizio", Aiuto.Attendi(() => Cloud_Helper.FaiTutto_Cloud(new Login_Dati { Utente = "mario" }, false)).Errore_Login);
            }
            finally
            {
                campo.SetValue(null, client);
            }
        }

        /// <summary>
        /// Handler that never reaches the network: every request gets a 500 status with an empty
        /// string body.
        /// </summary>
        private class Risposta_Vuota : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage richiesta, System.Threading.CancellationToken annulla)
            {
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent("") });
            }
        }

        [Fact]
        public void LeAltreChiamate_RicevonoIlRifiuto()
        {
            // The password change returns the refusal text directly, while the trial-user creation
            // carries it in its Errore field.
            Assert.Contains("Accesso negato", Aiuto.Attendi(() => Cloud_Helper.AggiornaPassword_Cloud("mario", "vecchia", "nuova", null)));
            Assert.Contains("Accesso negato", Aiuto.Attendi(() => Cloud_Helper.CreaUtenteTrial_Cloud(new CreaUtente_Request { Utente = "mario" })).Errore);

            string err = null;
            Cripto_Helper.CancellaFile_Login(ref err);
            // Updating printers checks the saved login first. Without one it gives the local
            // message; with one it sends the request and gets the refusal.
            Assert.Contains("Utente non loggato", Aiuto.Attendi(() => Cloud_Helper.AggiornaStampanti_SulCloud(new List<L_STAMPANTI>())));
            Cripto_Helper.SalvaFile_Login("mario", "segreta", "LIC-1", ref err);
            Assert.Contains("Accesso negato", Aiuto.Attendi(() => Cloud_Helper.AggiornaStampanti_SulCloud(new List<L_STAMPANTI>())));
            // The login file is removed at the end so it does not carry over to other tests.
            Cripto_Helper.CancellaFile_Login(ref err);
        }

        [Fact]
        public void NuovaPassword_EdNuovoUtente_MostranoIlRifiuto()
        {
            Login_Dati dati = new Login_Dati { Utente = "mario", Password = "vecchia" };
            string err = null;
            Aiuto.Quando_Aperto<Form_NuovaPassword>(f =>
            {
                Aiuto.Campo<TextEdit>(f, "textEdit_Password").Text = "nuova";
                Aiuto.Campo<TextEdit>(f, "textEdit_Conferma").Text = "nuova";
                // The refusal is shown; then the user gives up.
                Aiuto.Chiudi_MessageBox(_ => Aiuto.Quando_Aperto<Form_NuovaPassword>(g => Aiuto.Clic(g, "simpleButton_Annulla")));
                Aiuto.Clic(f, "simpleButton_OK");
            });
            // After the refusal and the cancel, Esegui returns false, passes the refusal out
            // through err and leaves the password in dati unchanged.
            Assert.False(new Form_NuovaPassword().Esegui(ref dati, ref err));
            Assert.Contains("Accesso negato", err);
            Assert.Equal("vecchia", dati.Password);

            Aiuto.Quando_Aperto<Form_NuovoUtente>(f =>
            {
                Aiuto.Campo<TextEdit>(f, "textEdit_Utente").Text = "nuovo";
                Aiuto.Chiudi_MessageBox(_ => Aiuto.Quando_Aperto<Form_NuovoUtente>(g => Aiuto.Clic(g, "simpleButton_Annulla")));
                Aiuto.Clic(f, "simpleButton_OK");
            });
            // With the refusal shown and the form cancelled, no new user is returned.
            Assert.Null(new Form_NuovoUtente().Esegui());
        }

        [Fact]
        public void CriptoHelper_FileCriptati_EFileRovinato()
        {
            string err = null;
            Cripto_Helper.SalvaFile_Login("mario", "segreta", "LIC-1", ref err);
            // The plain password must not appear anywhere in the file's text.
            Assert.DoesNotContain("segreta", File.ReadAllText(Cripto_Helper.File_Login));
            Login_Dati letto = Cripto_Helper.LeggiFile_Login(ref err);
            Assert.Equal(("mario", "segreta", "LIC-1"), (letto.Utente, letto.Password, letto.Licenza));
            Cripto_Helper.SalvaFile_Stampanti(new List<L_STAMPANTI> { new L_STAMPANTI { NOME_INTERNO = "A", NOME_REALE = "Taggy_ZPL" }, new L_STAMPANTI { NOME_INTERNO = "B" } }, ref err);
            // The printer list comes back in order, with the second entry's null real name kept.
            Assert.Equal(new[] { ("A", "Taggy_ZPL"), ("B", null) }, Cripto_Helper.LeggiFile_Stampanti(ref err).Select(x => (x.NOME_INTERNO, x.NOME_REALE)));
            Assert.Null(err);

            // Overwriting the login file with plain text makes the read fail: it returns null, and
            // err names the decrypting method.
            File.WriteAllText(Cripto_Helper.File_Login, "non criptato");
            Assert.Null(Cripto_Helper.LeggiFile_Login(ref err));
            Assert.StartsWith("Cripto_Helper.Leggi_DatiCriptati: ", err);
            Cripto_Helper.CancellaFile_Login(ref err);
        }

        [Fact]
        public void ScambioEditorServizio_NelDatabase()
        {
            Aiuto.Connetti();
            string err = null;
            // The editor-to-service project path is written and read back through the database.
            Utility_Module.ManagVsServ_AggiornaProgettoAttivo("/progetti/uno.tgyp", ref err);
            Assert.Null(err);
            Assert.Equal("/progetti/uno.tgyp", Utility_Module.ManagVsServ_LeggiProgettoAttivo(ref err));

            Utility_Module.ServVsManag_AggiornaProgettoAttivo("/progetti/due.tgyp", ref err);
            // ULTIMO_AGG is read before and after AggiornaDataOra, and the 20 ms sleep makes the
            // later stamp strictly greater.
            DateTime primo = Utility_Module.ServVsManag_Leggi(ref err).ULTIMO_AGG;
            System.Threading.Thread.Sleep(20);
            Utility_Module.ServVsManag_AggiornaDataOra(ref err);
            // Updating only the time keeps the active project path that was set before.
            Assert.Equal("/progetti/due.tgyp", Utility_Module.ServVsManag_LeggiProgettoAttivo(ref err));
            Assert.True(Utility_Module.ServVsManag_Leggi(ref err).ULTIMO_AGG > primo);

            Utility_Module.ServVsManag_AzzeraTutto(ref err);
            Assert.Null(err);
            // The row is gone: the next read makes an empty one.
            Assert.Null(Utility_Module.ServVsManag_LeggiProgettoAttivo(ref err));
            Assert.Null(err);
        }

        [Fact]
        public void EtichettaSalvataERiletta_StessiElementi()
        {
            Etic_Main e = Etichetta_DiOgniTipo();
            string err = null;
            // SalvaFile_DiTesto appends the extension and returns the full path it wrote.
            string file = Utility_Module.SalvaFile_DiTesto(JsonConvert.SerializeObject(e, Formatting.Indented), ref err, Path.Combine(Path.GetTempPath(), "prova_taggy"), "tgye");
            Assert.EndsWith("prova_taggy.tgye", file);

            Etic_Main letta = Utility_Module.Apri_Etichetta(file, ref err);
            Assert.Null(err);
            Assert.Equal(e.Lista_Oggetti.Select(o => (o.TIPO, o.X1, o.Y1, o.X2, o.Y2, o.Testo)), letta.Lista_Oggetti.Select(o => (o.TIPO, o.X1, o.Y1, o.X2, o.Y2, o.Testo)));
            // The font comes back equal in family, size and style.
            Assert.Equal(new Font("DejaVu Sans", 14, FontStyle.Bold), letta.Lista_Oggetti.Single(o => o.TIPO == "TE").Font);
            Bitmap immagine = (Bitmap)letta.Lista_Oggetti.Single(o => o.TIPO == "IM").Immagine;
            Assert.Equal((4, 2), (immagine.Width, immagine.Height));
            Assert.Equal(Color.Black.ToArgb(), immagine.GetPixel(1, 1).ToArgb());
            // Each of the six elements has its own OID after reopening, and the label's counter is
            // one past the highest OID.
            Assert.Equal(6, letta.Lista_Oggetti.Select(o => o.OID).Distinct().Count());
            Assert.Equal(letta.Lista_Oggetti.Max(o => o.OID) + 1, letta.Oggetti_OID_Max);

            // A missing file gives null and an error saying the file was not found.
            Assert.Null(Utility_Module.Apri_Etichetta(file + ".manca", ref err));
            Assert.Contains("file non trovato", err);
        }

        [Fact]
        public void CaricaFileProgetto_EstensioneEFileMancante()
        {
            string err = null;
            string base_ = Path.Combine(Path.GetTempPath(), "progetto_taggy");
            // The file is written with the .tgyp extension, while Carica_FileProgetto is given the
            // name without it.
            File.WriteAllText(base_ + ".tgyp", "{\"Triggers\":[{\"Nome\":\"Avvio\"}]}");
            Assert.Equal("Avvio", Utility_Module.Carica_FileProgetto(base_, ref err).Triggers.Single().Nome);
            // A name ending in .json gives null and an error prefixed with the method's name.
            Assert.Null(Utility_Module.Carica_FileProgetto(base_ + ".json", ref err));
            Assert.StartsWith("Utility_Module.Carica_FileProgetto: Progetto ", err);
        }

        [Fact]
        public void CopiaEConfronto()
        {
            string err = null;
            L_STAMPANTI copia = new L_STAMPANTI();
            // The copy takes both names from the source onto the empty target.
            Utility_Module.Copia_Proprieta_Oggetto(new L_STAMPANTI { NOME_INTERNO = "Etichette", NOME_REALE = "Taggy_ZPL" }, copia, ref err);
            Assert.Equal(("Etichette", "Taggy_ZPL"), (copia.NOME_INTERNO, copia.NOME_REALE));

            Progetto_class a = new Progetto_class { Triggers = { new Trigger { Nome = "1" }, new Trigger { Nome = "2" } } };
            Progetto_class b = new Progetto_class { Triggers = { new Trigger { Nome = "2" }, new Trigger { Nome = "1" } } };
            // The trigger lists are compared in order: the same triggers in another order differ,
            // and reversing b in place makes the two equal.
            Assert.False(Utility_Module.OggettiSonoUguali(a, b, ref err));
            b.Triggers.Reverse();
            Assert.True(Utility_Module.OggettiSonoUguali(a, b, ref err));

        }

        [Fact]
        public void AccessoCartellaLocale()
        {
            // The temp folder with no credentials is accessible, while a folder that does not
            // exist is refused even with credentials given.
            Assert.True(FolderAccessChecker.Accesso_Consentito(Path.GetTempPath(), null, null, null));
            Assert.False(FolderAccessChecker.Accesso_Consentito("/non/esiste/taggy", "u", "p", null));
        }

        [Fact]
        public void IdentificativiHardware()
        {
            // Mac_Addresses must not be null. None of the other ids may be N/A, and only the
            // motherboard serial may be null.
            Identificativi_Hardware hw = InfoSistema.Recupera_IdentificativiHardware();
            Assert.NotNull(hw.Mac_Addresses);
            Assert.DoesNotContain("N/A", new[] { hw.HDD_SerialNumber, hw.CPU_ID, hw.Motherboard_SerialNumber, hw.OS_InstallationId });
            // The disk, processor and system ids that this machine has are read.
            Assert.DoesNotContain(null, new[] { hw.HDD_SerialNumber, hw.CPU_ID, hw.OS_InstallationId });
        }

        [Fact]
        public void Crea_Bitmap_Etichetta_PixelDegliElementi()
        {
            // 50.8 by 25.4 mm is 2 by 1 inch, so at the 100 passed for each axis the bitmap is 200
            // by 100 pixels.
            Etic_Main e = new Etic_Main { Larghezza_mm = 50.8f, Altezza_mm = 25.4f };
            // A text listed before the rectangle that frames it, and a barcode turned 90.
            e.Lista_Oggetti.Add(new Etic_Oggetto(e) { TIPO = "TE", X1 = 5, Y1 = 4, X2 = 20, Y2 = 11, Testo = "Taggy", Font = new Font("DejaVu Sans", 10) });
            e.Lista_Oggetti.Add(new Etic_Oggetto(e) { TIPO = "BC", X1 = 2, Y1 = 14, X2 = 10, Y2 = 24, Testo = "12", Orientamento = 90 });
            e.Lista_Oggetti.Add(new Etic_Oggetto(e) { TIPO = "RE", X1 = 2.54f, Y1 = 2.54f, X2 = 25.4f, Y2 = 12.7f, Pen_Width = 1 });
            e.Lista_Oggetti.Add(new Etic_Oggetto(e) { TIPO = "QC", X1 = 30, Y1 = 2, X2 = 45, Y2 = 20, Testo = "Taggy" });
            // The last argument of Crea_Bitmap_Etichetta sets whether barcodes and QR codes are
            // drawn. The test renders the label both ways and compares them.
            classe_Disegno d = new classe_Disegno(false);
            using (Bitmap senza = d.Crea_Bitmap_Etichetta(e, 100, 100, false))
            using (Bitmap con = d.Crea_Bitmap_Etichetta(e, 100, 100, true))
            {
                Assert.Equal((200, 100), (senza.Width, senza.Height));
                // The rectangle's border is black, its inside and the paper white; the text inside keeps its pixels.
                Assert.Equal(Color.Black.ToArgb(), senza.GetPixel(10, 30).ToArgb());
                Assert.Equal(Color.White.ToArgb(), senza.GetPixel(90, 45).ToArgb());
                // The search area, 20 to 77 by 16 to 42 px, lies inside the text's box of about
                // 19.7 to 78.7 by 15.7 to 43.3 px. A black pixel there shows the rectangle drawn
                // after it did not paint over the text.
                Assert.Contains(Enumerable.Range(20, 58).SelectMany(px => Enumerable.Range(16, 27).Select(py => senza.GetPixel(px, py).ToArgb())), c => c == Color.Black.ToArgb());
                // The turned barcode's bars run across its box: each row is one colour, and both colours are there.
                var righe = Enumerable.Range(56, 38).Select(py => Enumerable.Range(9, 30).Select(px => con.GetPixel(px, py).ToArgb()).Distinct().ToList()).ToList();
                Assert.All(righe, r => Assert.Single(r));
                Assert.Equal(2, righe.Select(r => r[0]).Distinct().Count());
                // The point 150,90 lies below the QR box, which ends near 78.7 px, and outside the
                // other elements, so it stays paper white.
                Assert.Equal(Color.White.ToArgb(), senza.GetPixel(150, 90).ToArgb());
                // The QR code's top-left finder square is there only with barcodes.
                int x = (int)(30 / 25.4 * 100) + 1, y = (int)(2 / 25.4 * 100) + 1;
                Assert.Equal(Color.White.ToArgb(), senza.GetPixel(x, y).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), con.GetPixel(x, y).ToArgb());
            }
        }
    }
}
