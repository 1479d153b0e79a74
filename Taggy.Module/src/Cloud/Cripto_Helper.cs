/*
 * Keeps the login data and the printer list as encrypted text files in a Taggy folder under the
 * machine-wide application data directory. The public methods pair each of the two files with one
 * of three private helpers, for save, read and delete. Errors come back through a ref string,
 * where null means success. A missing file reads as null with no error, so callers check err first
 * and then null to tell a read failure from "nothing saved".
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Taggy.Module.BO;
using Taggy.Module.Utility;

namespace Taggy.Module.Cloud
{
    public static class Cripto_Helper
    {
        /// <summary>
        /// CommonApplicationData is shared by all Windows accounts on the machine, so every account
        /// sees the same saved login.
        /// </summary>
        public static readonly string File_Login = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Taggy", "token.dat");
        static readonly string File_Stampanti = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Taggy", "token2.dat");


        /// <summary>
        /// Converts the decrypted JSON into Login_Dati. Null comes back both when the file is
        /// absent (err null) and when reading fails (err set).
        /// </summary>
        public static Login_Dati LeggiFile_Login(ref string err)
        {
            return Leggi_DatiCriptati(File_Login, ref err)?.ToObject<Login_Dati>();
        }
        public static List<L_STAMPANTI> LeggiFile_Stampanti(ref string err)
        {
            return Leggi_DatiCriptati(File_Stampanti, ref err)?.ToObject<List<L_STAMPANTI>>();
        }

        public static void SalvaFile_Login(string utente, string password, string licenza, ref string err)
        {
            Salva_DatiCriptati(new Login_Dati { Utente = utente, Password = password, Licenza = licenza }, File_Login, ref err);
        }
        public static void SalvaFile_Stampanti(List<L_STAMPANTI> Elenco_Stampanti, ref string err)
        {
            Salva_DatiCriptati(Elenco_Stampanti, File_Stampanti, ref err);
        }

        public static void CancellaFile_Login(ref string err)
        {
            Cancella_DatiCriptati(File_Login, ref err);
        }
        public static void CancellaFile_Stampanti(ref string err)
        {
            Cancella_DatiCriptati(File_Stampanti, ref err);
        }



        //METODI PRIVATE
        private static void Salva_DatiCriptati(object dati, string filePath, ref string err)
        {
            // Clears err first, so a value left from an earlier call cannot look like a failure.
            // The finally block adds the method name to any error, including one from
            // Cripta_Oggetto. The target file is overwritten, and its folder is created if
            // missing.
            err = null;

            try
            {
                string cript = Utility_Module.Cripta_Oggetto(dati, ref err);
                if (err != null)
                {
                    return;
                }

                // Assicurati che la cartella esista
                string folder = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                File.WriteAllText(filePath, cript);

                return;
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            finally
            {
                if (err != null)
                {
                    err = "Cripto_Helper.Salva_DatiCriptati: " + err;
                }
            }

        }
        private static JToken Leggi_DatiCriptati(string filePath, ref string err)
        {
            // Clears err first; the finally block adds the method name to any error from
            // decryption or file access.
            err = null;

            try
            {
                if (!File.Exists(filePath))
                    return null;

                JToken token = Utility_Module.Decripta_Oggetto(File.ReadAllText(filePath), ref err);
                if (err != null)
                {
                    return null;
                }

                return token;
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return null;
            }
            finally
            {
                if (err != null)
                {
                    err = "Cripto_Helper.Leggi_DatiCriptati: " + err;
                }
            }
        }
        private static void Cancella_DatiCriptati(string filePath, ref string err)
        {
            // A file that is already missing counts as success. Unlike the other two helpers, an
            // error message here gets no method-name prefix.
            err = null;
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                return;
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
        }
    }
}
