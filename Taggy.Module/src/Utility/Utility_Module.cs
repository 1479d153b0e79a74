/*
 * Shared helpers for a DevExpress WinForms label designer. They cover an XPO data layer over a
 * local Firebird database, single-row records at OID 0 that hold an active project file name and a
 * last-update time, JSON load and save for labels and projects, window and panel layouts kept as
 * XML under the common application data folder, property-grid rows chosen per label object kind,
 * reflection-based property copying and deep comparison, and machine-scoped DPAPI encryption of
 * JSON. Connetti_XPO has to run first, because it fills PersistentTypes and the static
 * ThreadSafeDataLayer_Mio that every session opened here is built on. Most methods report failures
 * through a ref err string instead of throwing: err is set to null on entry and, when set, usually
 * gets the method name as a prefix. Copia_Proprieta_Oggetto moves values between the stored
 * designer settings row and the plain settings object.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Reflection;
using Taggy.Module.BO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Taggy.Module.Properties;
using QRCoder;
using System.Drawing;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;
using Taggy.Module.BO_XPO;
using System.Management;
using System.Net.Http;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using System.Data;
using Taggy.Module.Forms;
using DevExpress.Xpo.DB;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using System.Drawing.Printing;

namespace Taggy.Module.Utility
{
    public static class Utility_Module
    {
        /// <summary>
        /// Subfolder of the program data folder that holds the per-form layout XML files, with one
        /// further subfolder per program name passed in.
        /// </summary>
        private const string SottoCartella_PosizioniFinestre = "PosizioniFinestre";


        /// <summary>
        /// XPO metadata built in Connetti_XPO from PersistentTypes; together with IDataStore_Mio it
        /// backs ThreadSafeDataLayer_Mio.
        /// </summary>
        public static XPDictionary XpDictionary_Mio;
        public static IDataStore IDataStore_Mio;
        /// <summary>
        /// Types whose schemas get registered and updated. Ricava_PersistentTypes replaces this
        /// list, so it stays empty until Connetti_XPO runs.
        /// </summary>
        public static List<Type> PersistentTypes = new List<Type>();
        /// <summary>
        /// Stays null until Connetti_XPO has built it. Every Session created in this class is
        /// opened over this layer, so the connect step must come before any read or write here.
        /// </summary>
        public static ThreadSafeDataLayer ThreadSafeDataLayer_Mio = null;

        /// <summary>
        /// Extra entropy passed to ProtectedData both when protecting and when unprotecting. Data
        /// protected with one value only comes back with the same bytes, so changing this makes
        /// strings encrypted earlier unreadable.
        /// </summary>
        private static readonly byte[] entropy = Encoding.UTF8.GetBytes("ENTROPY_PLACEHOLDER");



        #region XPO

        /// <summary>
        /// Builds the global XPO data layer in three steps: collect the persistent types, open the
        /// Firebird provider with schema auto-creation, then update each type's schema. If an
        /// exception is thrown partway, the static fields assigned before it keep their new values,
        /// and err holds the message.
        /// </summary>
        public static void Connetti_XPO(ref string err)
        {
            err = null;
            try
            {
                // 1) 
                Ricava_PersistentTypes();

                // 2) 
                string cartella = Globale_Module.Cartella_Comune;
                // Only the folder varies, through Globale_Module.Cartella_Comune; every caller
                // that sees the same folder opens the same database file.
                string nomeFileDaTrovare = "Taggy.fdb";
                string database = System.IO.Path.Combine(cartella, nomeFileDaTrovare);

                // Connects to a Firebird server on this machine. The database file sits in the
                // shared program folder, and the schema is created if missing. The account comes from
                // the settings (applicationSettings in the program's .config).
                string Con_Xpo = "XpoProvider=Firebird;Server=localhost;User=" + Settings.Default.Utente_Database + ";Password=" + Settings.Default.Password_Database + ";Database=" + database + ";ServerType=0;Charset=ISO8859_1";
                // The default session is cleared before the default data layer is replaced, so
                // later use of XpoDefault.Session builds a new session on the new layer.
                XpoDefault.Session = null;
                XpDictionary_Mio = new ReflectionDictionary();
                // Registers the metadata of every collected type in the dictionary before the
                // store and layer are created. The table list this call returns is not used.
                XpDictionary_Mio.GetDataStoreSchema(PersistentTypes);
                // DatabaseAndSchema lets the provider create the database file and its tables when
                // they are missing, so the first run on a machine starts from an empty database.
                AutoCreateOption autoCreateOption = AutoCreateOption.DatabaseAndSchema;
                IDataStore_Mio = XpoDefault.GetConnectionProvider(Con_Xpo, autoCreateOption);
                // One thread-safe layer is shared by all sessions here and also becomes
                // XpoDefault.DataLayer, so objects created without an explicit session use the
                // same connection.
                ThreadSafeDataLayer_Mio = new ThreadSafeDataLayer(XpDictionary_Mio, IDataStore_Mio);
                XpoDefault.DataLayer = ThreadSafeDataLayer_Mio;

                // 3)
                Aggiorna_Tutti_PersistentObject(ref err);
            }
            catch (Exception EX)
            {
                err = EX.Message;
            }
            finally
            {
                // The prefix is added only when something failed, so a successful connection
                // leaves err null. A message coming from Aggiorna_Tutti_PersistentObject also ends
                // up under this "Connetti" prefix.
                if (err != null) { err = "Utility_Module.Connetti: " + err; }
            }
        }


        /// <summary>
        /// Runs UpdateSchema for each type in PersistentTypes inside one short-lived session,
        /// adding any missing tables and columns for those classes. It returns true on success. On
        /// the first failing type it returns false with the bare exception message, with no method
        /// prefix.
        /// </summary>
        public static bool Aggiorna_Tutti_PersistentObject(ref string err)
        {
            err = null;
            try
            {
                // 1)               
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    // Types are updated one at a time, so a failure part way leaves the earlier
                    // types already updated and the later ones untouched.
                    foreach (Type type in PersistentTypes)
                    {
                        session.UpdateSchema(type);
                    }
                }
                return true;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return false;
            }
        }

        /// <summary>
        /// Collects every class of the executing assembly whose namespace is exactly
        /// Taggy.Module.BO_XPO. Types whose names start with "&lt;&gt;", such as the nested classes
        /// that hold lambda captures, are dropped. The list is reassigned rather than appended to,
        /// so repeated calls do not duplicate entries.
        /// </summary>
        public static void Ricava_PersistentTypes()
        {
            PersistentTypes = Assembly.GetExecutingAssembly().GetTypes()
                                    .Where(t => t.IsClass && t.Namespace == "Taggy.Module.BO_XPO"
                                    && !(t.Name?.Length >= 2 && t.Name.Substring(0, 2) == "<>"))
                                    .ToList();
        }

        #endregion


        #region "MANAG_VS_SERV"

        /// <summary>
        /// Returns the MANAG_VS_SERV row at OID 0. On first use it creates and saves an empty row,
        /// so later reads find it. The object's session is disposed on return, so callers get a
        /// snapshot of the stored values.
        /// </summary>
        public static MANAG_VS_SERV ManagVsServ_Leggi(ref string err)
        {
            err = null;
            MANAG_VS_SERV aggManager = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    // OID 0 is the fixed key of the single row; every method in this region and
                    // the next addresses its record only through this key.
                    aggManager = session.GetObjectByKey<MANAG_VS_SERV>(0); // OID = 0
                    if (aggManager == null)
                    {
                        aggManager = new MANAG_VS_SERV(session);
                        aggManager.OID = 0;
                        // With a plain Session, Save writes at once, so the row exists in the
                        // database before the using block closes the session.
                        aggManager.Save();
                    }
                    return aggManager;
                }
            }
            catch (Exception EX)
            {
                err = EX.Message;
                // On failure this returns whatever was loaded or created before the exception,
                // which may be null, with err set.
                return aggManager;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ManagVsServ_Leggi: " + err; }
            }
        }

        /// <summary>
        /// Stores the given project file name and the current time in the OID 0 row, creating the
        /// row when it is absent. A null name is stored as null.
        /// </summary>
        public static void ManagVsServ_AggiornaProgettoAttivo(string file_ProgettoAttivo, ref string err)
        {
            err = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    MANAG_VS_SERV manag_vs_serv = session.GetObjectByKey<MANAG_VS_SERV>(0); // OID = 0
                    if (manag_vs_serv == null)
                    {
                        manag_vs_serv = new MANAG_VS_SERV(session);
                        manag_vs_serv.OID = 0;
                    }
                    manag_vs_serv.FILE_PROG_ATTIVO = file_ProgettoAttivo;
                    // ULTIMO_AGG records when the row last changed, in local time from
                    // DateTime.Now rather than UTC.
                    manag_vs_serv.ULTIMO_AGG = DateTime.Now;
                    manag_vs_serv.Save();
                }
                return;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ManagVsServ_AggiornaProgettoAttivo: " + err; }
            }
        }

        /// <summary>
        /// Reads the name through ManagVsServ_Leggi, so the first call also creates the empty row.
        /// The inner call writes its own prefix into the same err, and the finally here adds a
        /// second one, giving "Utility_Module.ManagVsServ_LeggiProgettoAttivo:
        /// Utility_Module.ManagVsServ_Leggi: " followed by the message.
        /// </summary>
        public static string ManagVsServ_LeggiProgettoAttivo(ref string err)
        {
            err = null;
            try
            {
                return ManagVsServ_Leggi(ref err)?.FILE_PROG_ATTIVO;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return null;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ManagVsServ_LeggiProgettoAttivo: " + err; }
            }
        }

        #endregion


        #region "SERV_VS_MANAG"

        /// <summary>
        /// Same load-or-create pattern as ManagVsServ_Leggi, applied to the SERV_VS_MANAG row at
        /// OID 0.
        /// </summary>
        public static SERV_VS_MANAG ServVsManag_Leggi(ref string err)
        {
            err = null;
            SERV_VS_MANAG aggManager = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    aggManager = session.GetObjectByKey<SERV_VS_MANAG>(0); // OID = 0
                    if (aggManager == null)
                    {
                        aggManager = new SERV_VS_MANAG(session);
                        aggManager.OID = 0;
                        aggManager.Save();
                    }
                    return aggManager;
                }
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return aggManager;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ServVsManag_Leggi: " + err; }
            }
        }

        /// <summary>
        /// Removes the SERV_VS_MANAG row at OID 0. The next ServVsManag_Leggi call then creates a
        /// fresh empty row.
        /// </summary>
        public static void ServVsManag_AzzeraTutto(ref string err)
        {
            err = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    SERV_VS_MANAG manag_vs_serv = session.GetObjectByKey<SERV_VS_MANAG>(0); // OID = 0
                    // A missing row is not an error: the return still runs the finally, and with
                    // err null no prefix is added.
                    if (manag_vs_serv == null) { return; }
                    session.Delete(manag_vs_serv);
                    manag_vs_serv.Save();
                }
                return;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return;
            }
            finally
            {
                // Messages from this method carry the shorter name "ServVsManag_Azzera", which is
                // the text to search for in logs.
                if (err != null) { err = "Utility_Module.ServVsManag_Azzera: " + err; }
            }
        }

        /// <summary>
        /// Same write as ManagVsServ_AggiornaProgettoAttivo, but on the SERV_VS_MANAG row.
        /// </summary>
        public static void ServVsManag_AggiornaProgettoAttivo(string file_ProgettoAttivo, ref string err)
        {
            err = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    SERV_VS_MANAG serv_vs_manag = session.GetObjectByKey<SERV_VS_MANAG>(0); // OID = 0
                    if (serv_vs_manag == null)
                    {
                        serv_vs_manag = new SERV_VS_MANAG(session);
                        serv_vs_manag.OID = 0;
                    }
                    serv_vs_manag.FILE_PROG_ATTIVO = file_ProgettoAttivo;
                    serv_vs_manag.ULTIMO_AGG = DateTime.Now;
                    serv_vs_manag.Save();
                }
                return;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ServVsManag_AggiornaProgettoAttivo: " + err; }
            }
        }

        /// <summary>
        /// Updates only ULTIMO_AGG and leaves FILE_PROG_ATTIVO as stored. When the row has to be
        /// created, it gets just the timestamp.
        /// </summary>
        public static void ServVsManag_AggiornaDataOra(ref string err)
        {
            err = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    SERV_VS_MANAG serv_vs_manag = session.GetObjectByKey<SERV_VS_MANAG>(0); // OID = 0
                    if (serv_vs_manag == null)
                    {
                        serv_vs_manag = new SERV_VS_MANAG(session);
                        serv_vs_manag.OID = 0;
                    }
                    serv_vs_manag.ULTIMO_AGG = DateTime.Now;
                    serv_vs_manag.Save();
                }
                return;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ServVsManag_AggiornaDataOra: " + err; }
            }
        }

        /// <summary>
        /// Same double-prefix behaviour as ManagVsServ_LeggiProgettoAttivo, with ServVsManag_Leggi
        /// as the inner call.
        /// </summary>
        public static string ServVsManag_LeggiProgettoAttivo(ref string err)
        {
            err = null;
            try
            {
                return ServVsManag_Leggi(ref err)?.FILE_PROG_ATTIVO;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return null;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.ServVsManag_LeggiProgettoAttivo: " + err; }
            }
        }

        #endregion


        #region FILE

        /// <summary>
        /// Serializes the label to indented JSON. Because the file name passed on is null, the user
        /// is always asked for a target path. Errors are shown in a message box; cancelling the
        /// dialog sets no err, so nothing is shown.
        /// </summary>
        public static void Salva_Etichetta(Etic_Main etichetta)
        {
            string json = JsonConvert.SerializeObject(etichetta, Formatting.Indented);
            string err = null;
            SalvaFile_DiTesto(json, ref err, null, "tgye");
            if (err != null)
            {
                MessageBox.Show("Errore durante il salvataggio del file: " + err, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Lets the user pick a file and loads it as an Image. It returns null on cancel, or after
        /// showing a message when the file cannot be read or decoded.
        /// </summary>
        public static Image Apri_Immagine()
        {
            Image immagine = null;
            try
            {
                // The filter allows every file, so a non-image file is rejected only when
                // Image.FromStream throws.
                OpenFileDialog dialogo = new OpenFileDialog
                {
                    Title = "Seleziona un file immagine",
                    Filter = "Tutti i file (*.*)|*.*",
                    CheckFileExists = true,
                    Multiselect = false
                };
                if (dialogo.ShowDialog() == DialogResult.OK)
                {
                    // The file is read fully into memory first so it is not kept locked. The
                    // stream stays open with the image, as GDI+ may still need it for lazy decoding.
                    MemoryStream stream = new MemoryStream(File.ReadAllBytes(dialogo.FileName));
                    immagine = Image.FromStream(stream);
                }
            }
            catch (Exception EX)
            {
                MessageBox.Show("Errore durante l'apertura del file: " + EX.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return immagine;
        }

        /// <summary>
        /// Returns the chosen folder path, or null on cancel; the dialog lets the user create a new
        /// folder.
        /// </summary>
        public static string Chiedi_Cartella()
        {
            FolderBrowserDialog dialogo = new FolderBrowserDialog();
            dialogo.Description = "Seleziona una cartella";
            dialogo.ShowNewFolderButton = true;
            if (dialogo.ShowDialog() == DialogResult.OK)
            {
                return dialogo.SelectedPath;
            }
            return null;
        }

        /// <summary>
        /// Writes text to nomeFile, or, when that is blank, to a path picked in a save dialog
        /// filtered to the extension. It returns the path actually written. It returns null either
        /// on cancel, with err left null, or on failure, with err set.
        /// </summary>
        public static string SalvaFile_DiTesto(string contenuto, ref string err, string nomeFile, string estensione = null)
        {
            err = null;
            try
            {
                if (string.IsNullOrWhiteSpace(nomeFile))
                {
                    SaveFileDialog dialogo = new SaveFileDialog
                    {
                        Title = "Scegli dove salvare il file",
                        Filter = "File (*." + estensione + ")|*." + estensione,
                        DefaultExt = estensione,
                        OverwritePrompt = true
                    };
                    if (dialogo.ShowDialog() != DialogResult.OK)
                    {
                        return null;
                    }
                    nomeFile = dialogo.FileName;
                }

                // Adds "." and the extension when the name does not already end with the extension
                // text. For example, "etichetta" with "tgye" becomes "etichetta.tgye", while
                // "a.tgye" is left as it is.
                if (!string.IsNullOrEmpty(estensione)
                    && nomeFile.Length >= estensione.Length
                    && nomeFile.Substring(nomeFile.Length - estensione.Length, estensione.Length) != estensione)
                {
                    nomeFile = nomeFile + "." + estensione;
                }

                // WriteAllText replaces any existing file. The dialog's OverwritePrompt is the
                // only confirmation, and it appears only when the dialog was used.
                File.WriteAllText(nomeFile, contenuto);
                return nomeFile;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return null;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.SalvaFile_DiTesto: " + err; }
            }
        }

        /// <summary>
        /// Loads a project from JSON. Blank input returns null with no error. A missing file sets
        /// err with the name as it was passed, not the completed path.
        /// </summary>
        public static Progetto_class Carica_FileProgetto(string progetto_File, ref string err)
        {
            err = null;
            try
            {
                if (string.IsNullOrWhiteSpace(progetto_File)) { return null; }

                string percorso = progetto_File;
                // A path with no extension gets ".tgyp" added: "Magazzino" opens "Magazzino.tgyp",
                // while "Magazzino.old" is used as given.
                if (string.IsNullOrWhiteSpace(Path.GetExtension(percorso)))
                {
                    percorso += ".tgyp";
                }
                if (!File.Exists(percorso))
                {
                    err = "Progetto " + progetto_File + " non trovato";
                    return null;
                }
                return JsonConvert.DeserializeObject<Progetto_class>(File.ReadAllText(percorso));
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return null;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.Carica_FileProgetto: " + err; }
            }
        }

        /// <summary>
        /// Opens a label from the given path, or from a dialog when the path is null. The method
        /// prefix is added only in the catch, so the null-path and not-found messages carry no
        /// prefix. A successful load runs AssegnaTuttiGli_OID_Oggetti on the label before returning
        /// it.
        /// </summary>
        public static Etic_Main Apri_Etichetta(string percorso_FileEtichetta, ref string err)
        {
            err = null;
            Etic_Main etichetta = null;
            try
            {
                if (percorso_FileEtichetta == null)
                {
                    OpenFileDialog dialogo = new OpenFileDialog
                    {
                        Title = "Seleziona un file .tgye",
                        Filter = "File taggy-etichetta (*.tge)|*.tgye",
                        DefaultExt = "tgye",
                        CheckFileExists = true,
                        Multiselect = false
                    };
                    if (dialogo.ShowDialog() == DialogResult.OK)
                    {
                        percorso_FileEtichetta = dialogo.FileName;
                    }
                }
                // Still null here when the dialog was cancelled. This method reports that as an
                // error, unlike SalvaFile_DiTesto, where cancelling leaves err null.
                if (percorso_FileEtichetta == null)
                {
                    err = "percorso_FileEtichetta == null";
                    return etichetta;
                }
                if (!File.Exists(percorso_FileEtichetta))
                {
                    err = "etichetta " + percorso_FileEtichetta + " file non trovato";
                    return etichetta;
                }
                etichetta = JsonConvert.DeserializeObject<Etic_Main>(File.ReadAllText(percorso_FileEtichetta));
                // If the file holds the JSON literal null, etichetta is null and this call throws;
                // the catch turns that into err and null is returned.
                etichetta.AssegnaTuttiGli_OID_Oggetti();
            }
            catch (Exception EX)
            {
                err = "Utility_Module.Apri_Etichetta: " + EX.Message;
            }
            return etichetta;
        }

        /// <summary>
        /// Returns the folder Taggy\nomeCartella under CommonApplicationData and creates it when
        /// absent; folders that already exist are returned with their permissions untouched.
        /// </summary>
        public static string TrovaOCrea_CartellaProgramma(string nomeCartella)
        {
            // nomeCartella may itself contain subfolders, as the layout code passes
            // "PosizioniFinestre" plus the program name; CreateDirectory builds every missing
            // level.
            string cartella = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Taggy", nomeCartella);
            if (!Directory.Exists(cartella))
            {
                DirectoryInfo info = Directory.CreateDirectory(cartella);
                DirectorySecurity sicurezza = info.GetAccessControl();
                // Gives Authenticated Users the Modify right, inherited by subfolders and files,
                // so files one account writes here can later be changed by another. The rule is
                // set only on the last folder of the path.
                sicurezza.AddAccessRule(new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                    FileSystemRights.Modify,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));
                info.SetAccessControl(sicurezza);
            }
            return cartella;
        }

        #endregion


        #region MONITOR E STAMPANTE

        /// <summary>
        /// Computes the pixels per inch of the primary screen from the physical monitor size that
        /// WMI reports in whole centimetres. If WMI lists several monitors, the values from the
        /// last one stay; if it lists none, the ref values are left as they were passed in.
        /// </summary>
        public static void GetMonitorInfo(ref float ppi_larg, ref float ppi_alt)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\wmi", "SELECT * FROM WmiMonitorBasicDisplayParams");
            foreach (ManagementObject monitor in searcher.Get())
            {
                byte larghezzaCm = (byte)monitor["MaxHorizontalImageSize"];
                byte altezzaCm = (byte)monitor["MaxVerticalImageSize"];
                // Example: a width of 53 cm is 53 / 2.54 = 20.87 inches, and 1920 pixels over that
                // gives about 92 ppi.
                float larghezzaPollici = larghezzaCm / 2.54f;
                float altezzaPollici = altezzaCm / 2.54f;
                int larghezzaPixel = Screen.PrimaryScreen.Bounds.Width;
                int altezzaPixel = Screen.PrimaryScreen.Bounds.Height;
                ppi_larg = larghezzaPixel / larghezzaPollici;
                ppi_alt = altezzaPixel / altezzaPollici;
            }
        }

        /// <summary>
        /// Resolves a printer name and its horizontal DPI. With nomeStampante null, a print dialog
        /// asks for the printer; cancelling returns with both refs unchanged and err null. A name
        /// passed in is used directly, without any dialog.
        /// </summary>
        public static void Imposta_Stampante(ref string nomeStampante, ref int dpi, ref string err)
        {
            err = null;
            try
            {
                int dpiTrovati = -1;
                if (nomeStampante == null)
                {
                    using (PrintDialog dialogo = new PrintDialog())
                    {
                        dialogo.AllowSomePages = false;
                        dialogo.ShowNetwork = true;
                        if (dialogo.ShowDialog() == DialogResult.OK)
                        {
                            nomeStampante = dialogo.PrinterSettings.PrinterName;
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                using (PrintDocument documento = new PrintDocument())
                {
                    documento.PrinterSettings.PrinterName = nomeStampante;
                    PrinterResolution risoluzione = documento.DefaultPageSettings.PrinterResolution;
                    // The resolution comes from the printer's default page settings. For a driver
                    // reporting 300, dpi becomes 300.
                    if (risoluzione.X > 0)
                    {
                        dpiTrovati = risoluzione.X;
                    }
                }

                // A resolution that is zero, negative or not found falls back to 203.
                if (dpiTrovati <= 0)
                {
                    dpiTrovati = 203;
                }
                dpi = dpiTrovati;
                return;
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return;
            }
            finally
            {
                if (err != null) { err = "Utility_Module.Imposta_Stampante: " + err; }
            }
        }

        /// <summary>
        /// Maps a rotation in degrees to a ZPL orientation letter: 90 gives "R", 180 gives "I" and
        /// 270 gives "B". Any other value, including 0, 45 or -90, gives "N".
        /// </summary>
        public static string Orientamento_To_ZPL(int OrientamentoAngolo)
        {
            switch (OrientamentoAngolo)
            {
                case 90:
                    return "R";
                case 180:
                    return "I";
                case 270:
                    return "B";
                default:
                    return "N";
            }
        }

        #endregion


        #region POSIZIONI FINESTRE

        /// <summary>
        /// Restores a form's location, size and, optionally, panel sizes from the file named after
        /// the form plus ".xml", under PosizioniFinestre and the program name. Calling it creates
        /// that folder when missing. Without the file, the form keeps its designer values. The
        /// method has no catch, so ReadXml or lookup errors reach the caller.
        /// </summary>
        public static void Carica_ImpostazioniFinestra(string nomeProgramma, Form form, bool Carica_Posizione = true, bool Carica_Dimensioni = true, bool Carica_Dimensioni_Pannelli = false)
        {
            int margine = 60;
            string fileImpostazioni = Path.Combine(TrovaOCrea_CartellaProgramma(Path.Combine(SottoCartella_PosizioniFinestre, nomeProgramma)), form.Name + ".xml");
            if (!File.Exists(fileImpostazioni)) { return; }

            DataTable tabella = new DataTable("Form");
            tabella.ReadXml(fileImpostazioni);
            IEnumerable<DataRow> righe = tabella.Rows.Cast<DataRow>();
            // Lookup by nome_campo that uses First: a requested key missing from the file throws,
            // and with duplicate names the first row wins.
            Func<string, string> valoreCampo = campo => righe.First(riga => riga["nome_campo"].ToString() == campo)["valore_campo"].ToString();

            if (Carica_Posizione)
            {
                string testoX = valoreCampo("x");
                string testoY = valoreCampo("y");
                int x, y;
                if (int.TryParse(testoX, out x) && int.TryParse(testoY, out y))
                {
                    // A position far off to the top or left (y below -3000 or x below -4000) is
                    // replaced by a 60-pixel offset from the top left. Moderate negatives such as
                    // x = -1920 are kept, as a screen placed left of the primary one produces
                    // them.
                    if (y < -3000 || x < -4000)
                    {
                        x = margine;
                        y = margine;
                    }
                    form.Location = new Point(x, y);
                }
            }

            if (Carica_Dimensioni)
            {
                string testoW = valoreCampo("w");
                string testoH = valoreCampo("h");
                int w, h;
                if (int.TryParse(testoW, out w) && int.TryParse(testoH, out h))
                {
                    // A stored width of 200 or less is treated as unusable, and the form fills the
                    // primary screen minus 60 on each side: on a 1920×1080 screen that gives
                    // 1800×960. The stored height is not checked.
                    if (w > 200)
                    {
                        form.Size = new Size(w, h);
                    }
                    else
                    {
                        int larghezzaSchermo = Screen.PrimaryScreen.Bounds.Width;
                        int altezzaSchermo = Screen.PrimaryScreen.Bounds.Height;
                        form.Size = new Size(larghezzaSchermo - margine * 2, altezzaSchermo - margine * 2);
                    }
                }
            }

            if (Carica_Dimensioni_Pannelli)
            {
                // Panel rows are named "panel_" plus the panel name plus "_w" or "_h". Names
                // shorter than six characters are left out before the prefix is compared.
                IEnumerable<DataRow> righePannelli = righe.Where(riga => riga["nome_campo"].ToString()?.Length >= 6
                                                                      && riga["nome_campo"].ToString()?.Substring(0, 6) == "panel_");
                List<Pannello_Dimensioni> dimensioni = new List<Pannello_Dimensioni>();
                foreach (DataRow riga in righePannelli)
                {
                    string nomeCampo = riga["nome_campo"].ToString();
                    // Cuts the six-character prefix and the two-character suffix. For example,
                    // "panel_pnlSx_w" (13 characters) gives Substring(6, 5) = "pnlSx", and the
                    // side letter is "w".
                    string nome = nomeCampo.Substring(6, nomeCampo.Length - 8);
                    string lato = nomeCampo.Substring(nomeCampo.Length - 1, 1);
                    int valore;
                    // Values that are not numbers, or are zero or negative, are ignored, so a
                    // panel is resized only when both its width and height are stored as positive
                    // numbers.
                    if (int.TryParse(riga["valore_campo"].ToString(), out valore) && valore > 0)
                    {
                        int indice = dimensioni.FindIndex(x => x.Nome == nome);
                        if (indice < 0)
                        {
                            dimensioni.Add(new Pannello_Dimensioni { Nome = nome });
                            indice = dimensioni.Count - 1;
                        }
                        if (lato == "w")
                        {
                            dimensioni[indice].w = valore;
                        }
                        else if (lato == "h")
                        {
                            dimensioni[indice].h = valore;
                        }
                    }
                }

                List<PanelControl> pannelli = Ricava_Pannelli(form);
                // Each size pair is applied to the first nested PanelControl with the same Name.
                // Fill-docked panels are skipped, since their size follows the parent.
                foreach (Pannello_Dimensioni item in dimensioni.Where(x => x.w > 0 && x.h > 0))
                {
                    PanelControl pannello = pannelli.FirstOrDefault(x => x.Name == item.Nome);
                    if (pannello != null && pannello.Dock != DockStyle.Fill)
                    {
                        pannello.Width = item.w;
                        pannello.Height = item.h;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the form's position and size, and optionally every nested PanelControl's size, to
        /// the XML that Carica_ImpostazioniFinestra reads, replacing any earlier file. Positions
        /// with x at or below -4000 or y at or below -3000 are never written.
        /// </summary>
        public static void Salva_ImpostazioniFinestra(string nomeProgramma, Form form, bool memorizza_DimensioniPannelli = false)
        {
            int x = form.Location.X;
            int y = form.Location.Y;
            string fileImpostazioni = Path.Combine(TrovaOCrea_CartellaProgramma(Path.Combine(SottoCartella_PosizioniFinestre, nomeProgramma)), form.Name + ".xml");

            DataTable tabella = new DataTable("Form");
            tabella.Columns.Add("nome_campo", typeof(string));
            tabella.Columns.Add("valore_campo", typeof(string));

            int numeroSchermi = Screen.AllScreens.Count();
            // With one screen, a negative x or y (for example -8) skips saving altogether, so the
            // last good file stays. With several screens, negative coordinates are stored, because
            // other screens can lie left of or above the primary one.
            if (numeroSchermi > 1 || (numeroSchermi <= 1 && x >= 0 && y >= 0))
            {
                DataRow riga = tabella.NewRow();
                riga["nome_campo"] = "x";
                riga["valore_campo"] = x;
                tabella.Rows.Add(riga);

                riga = tabella.NewRow();
                riga["nome_campo"] = "y";
                riga["valore_campo"] = y;
                tabella.Rows.Add(riga);

                riga = tabella.NewRow();
                riga["nome_campo"] = "w";
                riga["valore_campo"] = form.Size.Width;
                tabella.Rows.Add(riga);

                riga = tabella.NewRow();
                riga["nome_campo"] = "h";
                riga["valore_campo"] = form.Size.Height;
                tabella.Rows.Add(riga);

                if (memorizza_DimensioniPannelli)
                {
                    foreach (PanelControl pannello in Ricava_Pannelli(form))
                    {
                        riga = tabella.NewRow();
                        riga["nome_campo"] = "panel_" + pannello.Name + "_h";
                        riga["valore_campo"] = pannello.Size.Height;
                        tabella.Rows.Add(riga);

                        riga = tabella.NewRow();
                        riga["nome_campo"] = "panel_" + pannello.Name + "_w";
                        riga["valore_campo"] = pannello.Size.Width;
                        tabella.Rows.Add(riga);
                    }
                }

                // WriteSchema stores the column definitions with the rows, so ReadXml on a new,
                // empty DataTable can rebuild the nome_campo and valore_campo columns.
                tabella.AcceptChanges();
                if (x > -4000 && y > -3000)
                {
                    tabella.WriteXml(fileImpostazioni, XmlWriteMode.WriteSchema);
                }
            }
        }

        /// <summary>
        /// Collects every PanelControl below the control, depth first and in Controls order. A
        /// panel comes before its own nested panels, and containers that are not panels are
        /// searched too. A null control gives an empty list.
        /// </summary>
        private static List<PanelControl> Ricava_Pannelli(Control controllo)
        {
            List<PanelControl> pannelli = new List<PanelControl>();
            if (controllo == null) { return pannelli; }

            foreach (Control figlio in controllo.Controls)
            {
                if (figlio is PanelControl)
                {
                    pannelli.Add((PanelControl)figlio);
                }
                if (figlio.Controls.Count > 0)
                {
                    foreach (PanelControl pannello in Ricava_Pannelli(figlio))
                    {
                        pannelli.Add(pannello);
                    }
                }
            }
            return pannelli;
        }

        #endregion


        #region PROPERTY GRID

        /// <summary>
        /// Rebinds the grid to one label object and rebuilds its rows: X and Y first, then rows
        /// chosen by ogg.TIPO, and last the visibility-condition row. A null object leaves the grid
        /// empty; an unknown TIPO gets only X, Y and the condition row. Each row binds by
        /// FieldName, so the names must match the object's property names.
        /// </summary>
        public static void Imposta_PropertyGridControl(PropertyGridControl pgc, Etic_Main etic, Etic_Oggetto ogg)
        {
            pgc.SelectedObject = ogg;
            pgc.Rows.Clear();
            if (ogg == null) { return; }

            Aggiungi_EditorRow(pgc, "X1", "X", true);
            Aggiungi_EditorRow(pgc, "Y1", "Y", true);

            switch (ogg.TIPO)
            {
                case "RE":
                    Aggiungi_EditorRow(pgc, "Width", "Larghezza", true);
                    Aggiungi_EditorRow(pgc, "Height", "Altezza", true);
                    Aggiungi_EditorRow(pgc, "Pen_Width", "Dimensione Penna", true);
                    break;
                case "LI":
                // "LI" and "LS" get the same rows.
                case "LS":
                    Aggiungi_EditorRow(pgc, "X2", "X2", true);
                    Aggiungi_EditorRow(pgc, "Y2", "Y2", true);
                    Aggiungi_EditorRow(pgc, "Pen_Width", "Dimensione Penna", true);
                    break;
                case "TE":
                    Aggiungi_EditorRow(pgc, "Width", "Larghezza", true);
                    Aggiungi_EditorRow(pgc, "Height", "Altezza", true);
                    Aggiungi_EditorRow(pgc, "Testo", "Testo", true);
                    Aggiungi_EditorRow(pgc, "Font", "Font", true);
                    Aggiungi_EditorRow(pgc, "Larghezza_Carattere_PercentAlt", "Larg Font (% Alt)", true);
                    // "TE", "BC" and "QC" get the variable combo; the other kinds do not.
                    Aggiungi_ComboBox_Variabile(pgc, etic);
                    break;
                case "IM":
                    Aggiungi_EditorRow(pgc, "Width", "Larghezza", true);
                    Aggiungi_EditorRow(pgc, "Height", "Altezza", true);
                    break;
                case "BC":
                    Aggiungi_EditorRow(pgc, "Testo", "Testo", true);
                    Aggiungi_EditorRow(pgc, "BarCode_LargBarraPiuStretta", "Percentuale Larghezza", true);
                    Aggiungi_EditorRow(pgc, "Height", "Altezza", true);
                    // Only "BC" gets the orientation combo.
                    Aggiungi_ComboBox_Orientamento(pgc, etic);
                    Aggiungi_ComboBox_Variabile(pgc, etic);
                    break;
                case "QC":
                    Aggiungi_EditorRow(pgc, "Testo", "Testo", true);
                    Aggiungi_EditorRow(pgc, "QRCode_DimModulo", "Dimensione Modulo", true);
                    Aggiungi_EditorRow(pgc, "Height", "Altezza", true);
                    Aggiungi_ComboBox_Variabile(pgc, etic);
                    break;
            }

            Aggiungi_CondizioneVisibilita(pgc, etic);
        }

        /// <summary>
        /// Adds one row bound by property name with the given caption. Every caller in this class
        /// passes true for allowEdit.
        /// </summary>
        private static void Aggiungi_EditorRow(PropertyGridControl pgc, string campo, string descrizione, bool allowEdit = true)
        {
            EditorRow riga = new EditorRow();
            riga.Properties.FieldName = campo;
            riga.Properties.Caption = descrizione;
            riga.Properties.AllowEdit = allowEdit;
            pgc.Rows.Add(riga);
        }

        /// <summary>
        /// The combo items are copied from etic.Variabili when the row is built. Variables added
        /// later appear only after Imposta_PropertyGridControl runs again.
        /// </summary>
        private static void Aggiungi_ComboBox_Variabile(PropertyGridControl pgc, Etic_Main etic)
        {
            EditorRow riga = new EditorRow();
            riga.Properties.FieldName = "Variabile";
            riga.Properties.Caption = "Variabile";
            riga.Properties.AllowEdit = true;

            RepositoryItemComboBox combo = new RepositoryItemComboBox();
            foreach (string variabile in etic.Variabili)
            {
                combo.Items.Add(variabile);
            }
            // HideTextEditor removes typing, so the value can only be one of the listed variable
            // names.
            combo.TextEditStyle = TextEditStyles.HideTextEditor;

            riga.Properties.RowEdit = combo;
            pgc.Rows.Add(riga);
        }

        /// <summary>
        /// A read-only text row: instead of typing, a mouse-down opens Form_Condizione to build the
        /// condition.
        /// </summary>
        private static void Aggiungi_CondizioneVisibilita(PropertyGridControl pgc, Etic_Main etic)
        {
            EditorRow riga = new EditorRow();
            riga.Properties.FieldName = "Condizione_Visibilita";
            riga.Properties.Caption = "Condizione Visibilita";
            riga.Properties.AllowEdit = true;

            RepositoryItemTextEdit te = new RepositoryItemTextEdit();
            te.ReadOnly = true;
            // The lambda captures etic, pgc and riga, so each row opens the dialog with the
            // variables of the label it was built for and writes back into that same row.
            te.MouseDown += (s, e) => Te_MouseDown(s, e, etic, pgc, riga);

            riga.Properties.RowEdit = te;
            pgc.Rows.Add(riga);
        }

        /// <summary>
        /// Shows the condition dialog with the label's variables. Only when form.OK is set is the
        /// result written into the row, which passes it to the bound object's Condizione_Visibilita
        /// through the grid. Cancelling leaves the old value.
        /// </summary>
        private static void Te_MouseDown(object sender, MouseEventArgs e, Etic_Main etic, PropertyGridControl pgc, EditorRow riga)
        {
            Form_Condizione form = new Form_Condizione();
            string condizione = form.Richiedi(etic.Variabili);
            if (form.OK)
            {
                riga.Properties.Value = condizione;
                pgc.Refresh();
            }
        }

        /// <summary>
        /// Offers the choices "0" and "90", pick-only, for the Orientamento property.
        /// </summary>
        private static void Aggiungi_ComboBox_Orientamento(PropertyGridControl pgc, Etic_Main etic)
        {
            EditorRow riga = new EditorRow();
            riga.Properties.FieldName = "Orientamento";
            riga.Properties.Caption = "Orientamento";
            riga.Properties.AllowEdit = true;

            RepositoryItemComboBox combo = new RepositoryItemComboBox();
            combo.Items.Add("0");
            combo.Items.Add("90");
            combo.TextEditStyle = TextEditStyles.HideTextEditor;

            riga.Properties.RowEdit = combo;
            pgc.Rows.Add(riga);
        }

        #endregion


        #region COPIA E CONFRONTO OGGETTI

        /// <summary>
        /// Copies public properties and fields by name from source to target through reflection,
        /// going through the target's members. Values are read only from source properties, through
        /// RicavaValore_DatoFiglio, so a target member with no matching source property is assigned
        /// null. An exception stops the copy part way; members already set keep their new values,
        /// and err gets the message.
        /// </summary>
        public static void Copia_Proprieta_Oggetto(object source, object target, ref string err, bool Salta_Campi = true, List<string> AltriCampi_DaSaltare = null, List<string> Lista_CampiDaCopiare = null)
        {
            err = null;
            try
            {
                Type tipoSorgente = source.GetType();
                Type tipoDestinazione = target.GetType();
                bool tipiDiversi = tipoSorgente != tipoDestinazione;

                // The two metadata lists are always skipped, so they are never copied onto the
                // target.
                List<string> campiDaSaltare = new List<string> { "Campi_DaNon_Copiare", "Campi_DaConvertire" };

                if (Salta_Campi)
                {
                    List<string> daSaltare_Sorgente = Ricava_CampiDaNonCopiare(source);
                    List<string> daSaltare_Destinazione = Ricava_CampiDaNonCopiare(target);
                    foreach (string item in daSaltare_Sorgente)
                    {
                        if (!campiDaSaltare.Any(x => x == item)) { campiDaSaltare.Add(item); }
                    }
                    foreach (string item in daSaltare_Destinazione)
                    {
                        if (!campiDaSaltare.Any(x => x == item)) { campiDaSaltare.Add(item); }
                    }
                }

                if (AltriCampi_DaSaltare != null)
                {
                    foreach (string item in AltriCampi_DaSaltare)
                    {
                        if (!campiDaSaltare.Any(x => x == item)) { campiDaSaltare.Add(item); }
                    }
                }

                List<CampoSorg_CampoDest> campiDaConvertire = null;
                // Only the target's Campi_DaConvertire is used, and only when it is a
                // List<CampoSorg_CampoDest>; it renames target members to source paths.
                PropertyInfo propConvertire = tipoDestinazione.GetProperty("Campi_DaConvertire");
                if (propConvertire != null)
                {
                    object valore = propConvertire.GetValue(target, null);
                    if (valore is List<CampoSorg_CampoDest>)
                    {
                        campiDaConvertire = (List<CampoSorg_CampoDest>)valore;
                    }
                }

                foreach (PropertyInfo dest_Property in tipoDestinazione.GetProperties())
                {
                    if (Lista_CampiDaCopiare != null && !Lista_CampiDaCopiare.Any(x => x == dest_Property.Name)) { continue; }
                    if (campiDaSaltare.Any(x => x == dest_Property.Name)) { continue; }

                    string nomeCampo = dest_Property.Name;
                    // Copies between objects of the same type ignore the rename list, even when
                    // one is present.
                    if (tipiDiversi)
                    {
                        nomeCampo = Converti_SeDevi(nomeCampo, campiDaConvertire);
                    }
                    // A mapped name may be a dotted path: "Testata.Codice" reads source.Testata
                    // and then .Codice on it, and a null anywhere along the way gives null.
                    object valoreCampo = RicavaValore_DatoFiglio(nomeCampo, source);
                    // Target properties without a setter are skipped after their source value has
                    // been read. Lista_CampiDaCopiare, when given, is checked first as the only
                    // members allowed through.
                    if (dest_Property.CanWrite)
                    {
                        dest_Property.SetValue(target, valoreCampo, null);
                    }
                }

                foreach (FieldInfo dest_FieldInfo in tipoDestinazione.GetFields())
                {
                    if (Lista_CampiDaCopiare != null && !Lista_CampiDaCopiare.Any(x => x == dest_FieldInfo.Name)) { continue; }
                    if (campiDaSaltare.Any(x => x == dest_FieldInfo.Name)) { continue; }

                    string nomeCampo = dest_FieldInfo.Name;
                    if (tipiDiversi)
                    {
                        nomeCampo = Converti_SeDevi(nomeCampo, campiDaConvertire);
                    }
                    object valoreCampo = RicavaValore_DatoFiglio(nomeCampo, source);
                    // Fields have no writability check, so a value whose type does not fit throws,
                    // and the catch ends the whole copy.
                    dest_FieldInfo.SetValue(target, valoreCampo);
                }
            }
            catch (Exception EX)
            {
                err = "Utility_Module.Copia_Proprieta_Oggetto: " + EX.Message;
            }
        }

        /// <summary>
        /// Reads the object's Campi_DaNon_Copiare property by name. A missing property or a null
        /// value gives an empty list.
        /// </summary>
        private static List<string> Ricava_CampiDaNonCopiare(object oggetto)
        {
            List<string> campi = new List<string>();
            PropertyInfo proprieta = oggetto.GetType().GetProperty("Campi_DaNon_Copiare");
            if (proprieta == null) { return campi; }

            object valore = proprieta.GetValue(oggetto, null);
            if (valore == null) { return campi; }

            // The cast needs exactly List<string>, and the object's own list instance is returned;
            // the callers here only read it.
            campi = (List<string>)valore;
            return campi;
        }

        /// <summary>
        /// Returns the external name mapped to Campo_Interno. It returns the input unchanged when
        /// the list is null or empty, has no entry for it, or the entry's Campo_Esterno is null or
        /// empty.
        /// </summary>
        private static string Converti_SeDevi(string Campo_Interno, List<CampoSorg_CampoDest> lista_CampiDaConvertire)
        {
            if (lista_CampiDaConvertire == null || lista_CampiDaConvertire.Count == 0) { return Campo_Interno; }

            string campoEsterno = lista_CampiDaConvertire.FirstOrDefault(x => x.Campo_Interno == Campo_Interno)?.Campo_Esterno;
            if (!string.IsNullOrEmpty(campoEsterno)) { return campoEsterno; }
            return Campo_Interno;
        }

        /// <summary>
        /// Resolves a dotted path one segment at a time through public properties, recursing into
        /// each child. An unknown name or a null link gives null rather than an exception. For
        /// "A.B.C" it reads source.A and then resolves "B.C" on that child.
        /// </summary>
        private static object RicavaValore_DatoFiglio(string nomeCampo, object source)
        {
            List<string> parti = nomeCampo.Split('.').ToList();
            if (parti.Count == 1)
            {
                return source.GetType()?.GetProperty(parti[0])?.GetValue(source, null);
            }

            object figlio = source.GetType()?.GetProperty(parti[0])?.GetValue(source, null);
            if (figlio == null) { return null; }

            parti.RemoveAt(0);
            nomeCampo = Concatena(parti);
            return RicavaValore_DatoFiglio(nomeCampo, figlio);
        }

        /// <summary>
        /// Joins the parts with dots, so ["B","C"] becomes "B.C". An empty list gives null, not "".
        /// </summary>
        private static string Concatena(List<string> lista)
        {
            if (lista == null) { return null; }

            string risultato = null;
            foreach (string elemento in lista)
            {
                if (risultato != null) { risultato += "."; }
                risultato += elemento;
            }
            return risultato;
        }

        /// <summary>
        /// Deep comparison entry point. An exception thrown by a property getter becomes false,
        /// with the message in err and no prefix.
        /// </summary>
        public static bool OggettiSonoUguali(object a, object b, ref string err)
        {
            err = null;
            try
            {
                return ConfrontaOggetti(a, b, "");
            }
            catch (Exception EX)
            {
                err = EX.Message;
                return false;
            }
        }

        /// <summary>
        /// Compares recursively. The same reference, or both null, gives true; only one null gives
        /// false. Simple values are compared with Equals, collections element by element in order,
        /// and any other object through each readable, non-indexed public instance property.
        /// percorso builds a path such as "Oggetti[2].Testo" while descending, but it is never
        /// returned.
        /// </summary>
        private static bool ConfrontaOggetti(object a, object b, string percorso = "")
        {
            if (a == b) { return true; }
            if (a == null || b == null) { return false; }

            Type tipo = a.GetType();
            // The runtime types must match exactly, so a List<int> and an int[] holding the same
            // items are unequal.
            if (tipo != b.GetType()) { return false; }

            // Strings are handled here, before the collection branch, so they compare by value and
            // not character by character.
            if (tipo.IsPrimitive || tipo.IsEnum || tipo == typeof(string) || tipo == typeof(decimal) || tipo == typeof(DateTime))
            {
                return Equals(a, b);
            }

            // Collections compare in enumeration order and must have the same count; a difference
            // at any index stops the walk with false.
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(tipo))
            {
                List<object> listaA = ((System.Collections.IEnumerable)a).Cast<object>().ToList();
                List<object> listaB = ((System.Collections.IEnumerable)b).Cast<object>().ToList();
                if (listaA.Count != listaB.Count) { return false; }
                for (int i = 0; i < listaA.Count; i++)
                {
                    if (!ConfrontaOggetti(listaA[i], listaB[i], string.Format("{0}[{1}]", percorso, i)))
                    {
                        return false;
                    }
                }
                return true;
            }

            foreach (PropertyInfo proprieta in tipo.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // Indexers are skipped, because GetValue without index arguments would throw.
                if (proprieta.CanRead && proprieta.GetIndexParameters().Length == 0)
                {
                    object valoreA = proprieta.GetValue(a);
                    object valoreB = proprieta.GetValue(b);
                    // The path is trimmed of dots, so "" plus ".X1" becomes "X1".
                    if (!ConfrontaOggetti(valoreA, valoreB, (percorso + "." + proprieta.Name).Trim('.')))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion


        #region IMPOSTAZIONI DESIGNER

        /// <summary>
        /// Loads designer settings from the IMPOSTAZIONI_DESIGNER row at OID 0 into a new
        /// Impostazioni_Designer. The DPI arguments are used only when that row is first created
        /// and saved; later calls ignore them. An object is always returned; on failure it holds
        /// whatever was copied before the error, and err has no prefix.
        /// </summary>
        public static Impostazioni_Designer Leggi_Impostazioni_Designer(ref string err, float DpiX_Default, float DpiY_Default)
        {
            Impostazioni_Designer impostazioni = new Impostazioni_Designer();
            err = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    IMPOSTAZIONI_DESIGNER imp_xpo = session.GetObjectByKey<IMPOSTAZIONI_DESIGNER>(0); // OID = 0
                    if (imp_xpo == null)
                    {
                        imp_xpo = new IMPOSTAZIONI_DESIGNER(session);
                        imp_xpo.OID = 0;
                        imp_xpo.DPI_SCHERMO_X = DpiX_Default;
                        imp_xpo.DPI_SCHERMO_Y = DpiY_Default;
                        imp_xpo.Save();
                    }
                    // Matching names are copied from the stored row, honouring the
                    // Campi_DaNon_Copiare lists of both objects. A copy error arrives in err from
                    // inside Copia_Proprieta_Oggetto.
                    Copia_Proprieta_Oggetto(imp_xpo, impostazioni, ref err, true, null, null);
                }
            }
            catch (Exception EX)
            {
                err = EX.Message;
            }
            return impostazioni;
        }

        /// <summary>
        /// Copies imp onto the row at OID 0, creating the row when missing, then saves it. A null
        /// imp returns at once without touching err, so err keeps whatever value the caller passed
        /// in.
        /// </summary>
        public static void Scrivi_Impostazioni_Designer(Impostazioni_Designer imp, ref string err)
        {
            if (imp == null) { return; }
            err = null;
            try
            {
                using (var session = new Session(ThreadSafeDataLayer_Mio))
                {
                    IMPOSTAZIONI_DESIGNER imp_xpo = session.GetObjectByKey<IMPOSTAZIONI_DESIGNER>(0); // OID = 0
                    if (imp_xpo == null)
                    {
                        imp_xpo = new IMPOSTAZIONI_DESIGNER(session);
                        imp_xpo.OID = 0;
                    }
                    Copia_Proprieta_Oggetto(imp, imp_xpo, ref err, true, null, null);
                    imp_xpo.Save();
                }
            }
            catch (Exception EX)
            {
                err = EX.Message;
            }
        }

        #endregion


        #region CRIPTAZIONE

        /// <summary>
        /// Serializes the object to indented JSON and encrypts its UTF-8 bytes with DPAPI at
        /// machine scope, returning Base64. At LocalMachine scope any account on the same machine
        /// can decrypt the result, but no other machine can. The error prefix reads "CryptoHelper",
        /// not this class's name.
        /// </summary>
        public static string Cripta_Oggetto(object oggetto, ref string err)
        {
            err = null;
            try
            {
                string json = JsonConvert.SerializeObject(oggetto, Formatting.Indented);
                // The same entropy and scope must be used in Decripta_Oggetto, or unprotecting
                // fails.
                byte[] criptati = ProtectedData.Protect(Encoding.UTF8.GetBytes(json), entropy, DataProtectionScope.LocalMachine);
                return Convert.ToBase64String(criptati);
            }
            catch (Exception EX)
            {
                err = "CryptoHelper.Cripta_Oggetto: " + EX.Message;
                return null;
            }
        }

        /// <summary>
        /// Reverses Cripta_Oggetto in order: Base64 decoding, DPAPI unprotect, UTF-8 text, then
        /// JSON. Invalid Base64, data protected on another machine or with other entropy, and
        /// malformed JSON all return null with err set.
        /// </summary>
        public static JToken Decripta_Oggetto(string dati_Criptati, ref string err)
        {
            err = null;
            try
            {
                byte[] decriptati = ProtectedData.Unprotect(Convert.FromBase64String(dati_Criptati), entropy, DataProtectionScope.LocalMachine);
                // A JToken holds an object (the sign-in file) or an array (the printer file).
                return (JToken)JsonConvert.DeserializeObject(Encoding.UTF8.GetString(decriptati));
            }
            catch (Exception EX)
            {
                err = "CryptoHelper.Decripta_Oggetto: " + EX.Message;
                return null;
            }
        }

        #endregion
    }
}
