/*
 * Talks to the cloud service through one shared HttpClient. Controlla reads the saved login and,
 * when forced or when more than 24 hours have passed, calls FaiTutto_Cloud. FaiTutto_Cloud first
 * deletes the local login and printer files, then posts the credentials. It may ask for a new
 * password, and it saves both files again only when nothing failed and the licence has not
 * expired. Controlla then rebuilds Globale_Module.Stampanti from the reply. The other methods post
 * a password change, a printer list or a trial-user request. Every method reports failure through
 * a returned error string or error field, not by throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Windows.Forms;
using Taggy.Module.BO;
using Taggy.Module.Forms;
using Taggy.Module.Utility;
using static Taggy.Module.BO.L_STAMPANTI;

namespace Taggy.Module.Cloud
{
    public static class Cloud_Helper
    {
        /// <summary>
        /// Sent as API_KEY in every request body built here.
        /// </summary>
        private const string API_KEY = "YOUR_API_KEY";
        /// <summary>
        /// Time of the last cloud check made by Controlla. MinValue means no check yet in this
        /// process.
        /// </summary>
        public static DateTime DataOra_UltimoControllo = DateTime.MinValue;
        /// <summary>
        /// The base address comes from the TAGGY_URL_CLOUD environment variable, with a built-in
        /// default when it is not set.
        /// </summary>
        static string URL_Cloud = Environment.GetEnvironmentVariable("TAGGY_URL_CLOUD") ?? "https://www.labelcloud.example";
        /// <summary>
        /// One client is shared by every call. A request running past 10 seconds throws, and each
        /// method's catch turns that into its error result.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient { BaseAddress = new Uri(URL_Cloud), Timeout = TimeSpan.FromSeconds(10) };


        /// <summary>
        /// Returns null on success, otherwise an error message. Example: if the last check was 25
        /// hours ago the cloud is called; if it was 3 hours ago and not forced, the method returns
        /// null without any request.
        /// </summary>
        public static async Task<string> Controlla(bool forza_Cloud)
        {
            string errore = null;

            try
            {
                //LEGGO I DATI DAL FILE E LEGGO SUL CLOUD SOLO SE SAREBBE SCADUTA PER L'UTENTE
                Login_Dati datiLogin = Cripto_Helper.LeggiFile_Login(ref errore);
                if (!string.IsNullOrEmpty(errore))
                {
                    return "Cloud_Helper.Controlla: " + errore + "; Tentato accesso a " + Cripto_Helper.File_Login;
                }
                if (datiLogin == null)
                {
                    return "Cloud_Helper.Controlla: Utente non loggato, Tentato accesso a " + Cripto_Helper.File_Login;
                }


                //CHIAMO IL WEBSERVICE SE SONO PASSATE PIU' DI TOT ORE DALL'ULTIMA VOLTA
                if (forza_Cloud || DataOra_UltimoControllo == DateTime.MinValue || (DateTime.Now - DataOra_UltimoControllo).TotalHours > 24)
                {
                    // Stamped before the call, so a failed call still counts as a check, and the
                    // next unforced check waits another 24 hours.
                    DataOra_UltimoControllo = DateTime.Now;

                    // Passing false means no password dialog. In FaiTutto_Cloud, an expired
                    // password or licence then stops before the files are saved again. That leaves
                    // the login file deleted, so the next check reports the user as not logged in.
                    TaggyTutto_Response response_Post = await FaiTutto_Cloud(datiLogin, false);

                    // Errors are checked in the order login, licence, printers, and the first
                    // non-empty one is returned. The printer list is then left untouched.
                    errore = response_Post.Errore_Login;
                    if (!string.IsNullOrEmpty(errore))
                    {
                        return errore;
                    }

                    errore = response_Post.Errore_Licenza;
                    if (!string.IsNullOrEmpty(errore))
                    {
                        return errore;
                    }

                    errore = response_Post.Errore_Stampanti;
                    if (!string.IsNullOrEmpty(errore))
                    {
                        return errore;
                    }

                    //ORA ESEGUO LE OPERAZIONI RESTANTI IN BASE ALLA RISPOSTA RICEVUTA
                    Globale_Module.Stampanti.Clear();
                    if (response_Post.Elenco_Stampanti != null)
                    {
                        foreach (L_STAMPANTI stampante in response_Post.Elenco_Stampanti)
                        {
                            L_STAMPANTI new_stampante = new L_STAMPANTI();
                            Utility_Module.Copia_Proprieta_Oggetto(stampante, new_stampante, ref errore);
                            if (errore != null)
                            {
                                response_Post.Errore_Stampanti = errore;
                                continue;
                            }

                            Globale_Module.Stampanti.Add(new_stampante);
                        }
                    }
                    // A printer that was skipped leaves the printers not all fine.
                    if (!string.IsNullOrEmpty(response_Post.Errore_Stampanti)) return response_Post.Errore_Stampanti;

                }

                return null; //se arrivo qui > OK
            }
            catch (Exception ex)
            {
                // Any exception is turned into a message saying the program will be closed. The
                // stamp set above stays in place.
                return "Errore nella verifica della licenza. Il programma verrà chiuso: " + ex.Message;
            }
        }
        /// <summary>
        /// Both local files are deleted before contacting the service. Any failure after that
        /// leaves the user with no saved login or printers. The files are written again only when
        /// there are no login or licence errors, the licence has not expired, and no expired
        /// password is pending.
        /// </summary>
        public static async Task<TaggyTutto_Response> FaiTutto_Cloud(Login_Dati datiLogin, bool gestisci_RinnovoPsw)
        {
            TaggyTutto_Response res = new TaggyTutto_Response();
            string err = null;

            //PREVENTIVAMENTE CANCELLO I DATI SALVATI IN LOCALE
            Cripto_Helper.CancellaFile_Login(ref err);
            if (!string.IsNullOrWhiteSpace(err))
            {
                res.Errore_Login = err;
                return res;
            }

            Cripto_Helper.CancellaFile_Stampanti(ref err);
            if (!string.IsNullOrWhiteSpace(err))
            {
                res.Errore_Stampanti = err;
                return res;
            }


            try
            {
                //ESEGUO IL LOGIN, LA VALIDAZIONE DELLA LICENZA E LE STAMPANTI DELL'UTENTE
                TaggyTutto_Request request = new TaggyTutto_Request
                {
                    API_KEY = API_KEY,
                    NomeUtente = datiLogin.Utente,
                    PasswordInChiaro = datiLogin.Password,
                    Nome_App = "TAGGY",
                    Codice_Licenza = datiLogin.Licenza
                };

                // The request is posted as UTF-8 JSON, and the reply body is parsed as a
                // TaggyTutto_Response.
                var content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");
                var response = await _client.PostAsync("/api/Taggy/LeggiTutto", content);
                var responseString = await response.Content.ReadAsStringAsync();
                // The body is read whatever the HTTP status; an error response is expected to
                // carry its message in the error fields, and an empty one is a login error.
                res = JsonConvert.DeserializeObject<TaggyTutto_Response>(responseString) ?? new TaggyTutto_Response { Errore_Login = "Nessuna risposta dal servizio" };


                //SE LA PASSWORD E' SCADUTA DEVE ESSERE CAMBIATA
                if (res.PasswordScaduta && gestisci_RinnovoPsw && string.IsNullOrEmpty(res.Errore_Licenza))
                {
                    if (res.ScadenzaLicenza >= DateTime.Now)
                    {
                        res.PasswordAggiornata = datiLogin.Password;
                        // PasswordAggiornata first holds the current password; it is overwritten
                        // with the new one only if the dialog succeeds.
                        if (res.PasswordScaduta && gestisci_RinnovoPsw)
                        {
                            using (Form_NuovaPassword f_NuovaPassword = new Form_NuovaPassword())
                            {
                                if (f_NuovaPassword.Esegui(ref datiLogin, ref err) == false)
                                {
                                    res.Errore_Login = err;
                                    return res;
                                }

                                res.PasswordAggiornata = datiLogin.Password;
                                res.Errore_Login = null;
                                res.PasswordScaduta = false;
                            }
                        }
                    }
                }


                //SE NON CI SONO STATI ERRORI ALLORA SALVO GLI ELEMNTI IN LOCALE
                if (!string.IsNullOrEmpty(res.Errore_Login) ||
                    !string.IsNullOrEmpty(res.Errore_Licenza) ||
                    res.ScadenzaLicenza < DateTime.Now ||
                    (res.PasswordScaduta && gestisci_RinnovoPsw == false))
                {
                    return res;
                }

                // datiLogin holds the new password here if a renewal just took place.
                Cripto_Helper.SalvaFile_Login(datiLogin.Utente, datiLogin.Password, datiLogin.Licenza, ref err);
                if (!string.IsNullOrWhiteSpace(err))
                {
                    res.Errore_Login = err;
                    return res;
                }

                Cripto_Helper.SalvaFile_Stampanti(res.Elenco_Stampanti, ref err);
                if (!string.IsNullOrWhiteSpace(err))
                {
                    res.Errore_Stampanti = err;
                    return res;
                }

            }
            catch (Exception ex)
            {
                res.Errore_Login = ex.Message;
                return res;
            }

            return res;
        }

        /// <summary>
        /// Returns null when the service answers with a success status, otherwise the Errore field
        /// from the reply body, or an exception message.
        /// </summary>
        public static async Task<string> AggiornaPassword_Cloud(string utente, string psw_Vecchia, string psw_Nuova, string scadenza_Nuova)
        {
            try
            {
                AggiornaPassword_Request request = new AggiornaPassword_Request
                {
                    API_KEY = API_KEY,
                    Utente = utente,
                    PasswordVecchia = psw_Vecchia,
                    PasswordNuova = psw_Nuova,
                    NuovaScadenza = scadenza_Nuova
                };

                var content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");
                var response = await _client.PostAsync("/api/Taggy/aggiornaPassword", content);
                var responseString = await response.Content.ReadAsStringAsync();
                // The body is parsed before the status is checked. An unparsable body therefore
                // throws even on success, and the exception message is returned instead of null.
                var result = JsonConvert.DeserializeObject<Response_Generico>(responseString);
                if (!response.IsSuccessStatusCode) return result.Errore;
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends the whole list together with the saved credentials. Without a saved login it
        /// returns an error and sends nothing.
        /// </summary>
        public static async Task<string> AggiornaStampanti_SulCloud(List<L_STAMPANTI> listaStampanti)
        {
            string err = null;
            try
            {
                //LEGGO I DATI DAL FILE 
                Login_Dati datiLogin = Cripto_Helper.LeggiFile_Login(ref err);
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return "Cloud_Helper.AggiornaStampanti_SulCloud: " + err + "; Tentato accesso a " + Cripto_Helper.File_Login;
                }
                if (datiLogin == null)
                {
                    return "Cloud_Helper.AggiornaStampanti_SulCloud: Utente non loggato, Tentato accesso a " + Cripto_Helper.File_Login;
                }


                //CHIAMO IL WEBSERVICE
                AggiornaStampanti_Request request = new AggiornaStampanti_Request
                {
                    API_KEY = API_KEY,
                    NomeUtente = datiLogin.Utente,
                    PasswordInChiaro = datiLogin.Password,
                    Nome_App = "TAGGY",
                    Codice_Licenza = datiLogin.Licenza,
                    Elenco_Stampanti = listaStampanti
                };

                var content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");
                var response = await _client.PostAsync("/api/Taggy/aggiornaStampanti", content);
                var responseString = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<Response_Generico>(responseString);
                if (!response.IsSuccessStatusCode) return result.Errore;
                return null;

            }
            catch (Exception ex)
            {
                err = ex.Message;
                return err;
            }

        }
        /// <summary>
        /// Writes API_KEY into the caller's request object. It returns whatever the service
        /// replied, whatever the HTTP status; on an exception it returns a new response carrying
        /// only the message.
        /// </summary>
        public static async Task<CreaUtente_Response> CreaUtenteTrial_Cloud(CreaUtente_Request request)
        {
            CreaUtente_Response res = new CreaUtente_Response();

            try
            {
                request.API_KEY = API_KEY;

                var content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");
                var response = await _client.PostAsync("/api/Taggy/creaUtenteTrial", content);
                var responseString = await response.Content.ReadAsStringAsync();
                res = JsonConvert.DeserializeObject<CreaUtente_Response>(responseString);
                return res;
            }
            catch (Exception ex)
            {
                res.Errore = ex.Message;
                return res;
            }
        }
    }
}
