/*
 * Helpers for the manager's WinForms side: shared selection colours, dialogs that ask the user for
 * a file or folder, emptying a text file, comparing an in-memory project with one loaded from
 * disk, and creating projects and triggers. The methods taking ref string err follow one pattern:
 * err is reset to null, an exception's message is stored in it, and the finally block prefixes it
 * with the class and method name.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Taggy.Module.BO;
using Taggy.Module.Utility;
using System.ServiceProcess;

namespace Taggy.Manager.Utility
{
    public static class Globale_Manager
    {
        public static Color Col_Azzurrino_Selezionato = Color.FromArgb(200, 245, 242);
        public static Color Col_Grigino_SelezionatoNonFocussato = Color.FromArgb(210, 210, 210);
    }

    public static class Utility_Manager
    {
        public static void Svuota_FileDiTesto(string percorso_File)
        {
            if (!File.Exists(percorso_File))
                return;
            // The content is emptied only when the file already exists; a missing path is left
            // absent rather than created.
            File.WriteAllText(percorso_File, "");
        }
        public static string Richiedi_File_AllUtente(string estensione)
        {
            // ritorna il percorso senza estensione del file scelto.
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Title = "Seleziona un file ." + estensione,
                Filter = "File (*." + estensione + ")|*." + estensione,
                DefaultExt = estensione,
                CheckFileExists = true,
                Multiselect = false,
            };

            if (dialog.ShowDialog() != DialogResult.OK)
                return null;
            // For example, choosing C:\dati\prog.tag returns C:\dati\prog, so callers must add the
            // extension back; a cancelled dialog yields null.
            return Path.Combine(Path.GetDirectoryName(dialog.FileName), Path.GetFileNameWithoutExtension(dialog.FileName));
        }
        public static bool Progetti_Uguali(Progetto_class prog, string nomeFileProg, ref string err)
        {
            err = null;
            try
            {
                Progetto_class prog2 = Utility_Module.Carica_FileProgetto(nomeFileProg, ref err);
                // A failed load is reported as true, so callers must check err to tell a load
                // error from matching projects.
                if (err != null)
                    return true;
                return Utility_Module.OggettiSonoUguali(prog, prog2, ref err);
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return true;
            }
            finally
            {
                // The prefix also covers messages set by the load and comparison calls.
                if (err != null)
                    err = "Utility_Manager.Progetti_Uguali: " + err;
            }
        }

        public static string Richiedi_Cartella_AllUtente()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Seleziona una cartella";
            dialog.ShowNewFolderButton = true;
            if (dialog.ShowDialog() != DialogResult.OK)
                return null;
            return dialog.SelectedPath;
        }

        public static Progetto_class Crea_Nuovo_Progetto(ref string err)
        {
            err = null;
            try
            {
                return new Progetto_class();
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;

            }
            finally
            {
                if (err != null)
                    err = "Utility_Manager.Crea_Nuovo_Progetto: " + err;
            }
        }

        public static Trigger Crea_Nuovo_Trigger(Progetto_class prog, string nome, ref string err)
        {
            Trigger trg = null;
            // A null project returns null before err is reset, so err keeps whatever value the
            // caller passed in.
            if (prog == null)
                return trg;
            err = null;
            try
            {
                trg = new Trigger();
                trg.Nome = nome;
                prog.Triggers.Add(trg);
                return trg;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return trg;
            }
            finally
            {
                if (err != null)
                    err = "Utility_Manager.Crea_Nuovo_Trigger: " + err;
            }
        }
    }
}
