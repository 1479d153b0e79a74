/*
 * Data classes that are serialized to and from JSON for the cloud endpoints in Cloud_Helper.
 * Requests carry the API key and credentials. Responses report problems as error strings, where
 * null or empty means that part succeeded.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Taggy.Module.BO;

namespace Taggy.Module.Cloud
{
    public class TaggyTutto_Request
    {
        public string API_KEY { get; set; }
        public string NomeUtente { get; set; }
        public string PasswordInChiaro { get; set; }
        public string Nome_App { get; set; }
        public string Codice_Licenza { get; set; }
    }

    /// <summary>
    /// Reply to the combined login, licence and printer request. Each area has its own error field,
    /// so a caller can tell which step failed.
    /// </summary>
    public class TaggyTutto_Response
    {
        public string Errore_Login { get; set; }
        public string Errore_Licenza { get; set; }
        public string Errore_Stampanti { get; set; }


        /// <summary>
        /// Not serialized. It returns the first non-blank error in the order login, licence,
        /// printers. Example: with both a licence and a printer error, the licence error is
        /// returned.
        /// </summary>
        [JsonIgnore]
        public string Errore_Tutti
        {
            get
            {
                string errore = null;
                if (!string.IsNullOrWhiteSpace(Errore_Login))
                {
                    errore = Errore_Login;
                }
                else if (!string.IsNullOrWhiteSpace(Errore_Licenza))
                {
                    errore = Errore_Licenza;
                }
                else if (!string.IsNullOrWhiteSpace(Errore_Stampanti))
                {
                    errore = Errore_Stampanti;
                }

                return errore;
            }
        }

        public bool PasswordScaduta { get; set; }
        public string PasswordAggiornata { get; set; }  //SAREBBE LA NUOVA PSW
        /// <summary>
        /// Stays at DateTime.MinValue if the reply omits it, and FaiTutto_Cloud then treats the
        /// licence as expired.
        /// </summary>
        public DateTime ScadenzaLicenza { get; set; }
        /// <summary>
        /// Starts as an empty list, but an explicit JSON null replaces it, which is why Controlla
        /// checks for null.
        /// </summary>
        public List<L_STAMPANTI> Elenco_Stampanti { get; set; } = new List<L_STAMPANTI>();
    }

    public class AggiornaPassword_Request
    {
        public string API_KEY { get; set; }
        public string Utente { get; set; }
        public string PasswordVecchia { get; set; }
        public string PasswordNuova { get; set; }
        public string NuovaScadenza { get; set; }
    }

    public class AggiornaStampanti_Request
    {
        public string API_KEY { get; set; }
        public string NomeUtente { get; set; }
        public string PasswordInChiaro { get; set; }
        public string Nome_App { get; set; }
        public string Codice_Licenza { get; set; }
        public List<L_STAMPANTI> Elenco_Stampanti { get; set; } = new List<L_STAMPANTI>();
    }

    public class Response_Generico
    {
        public string Errore { get; set; }
    }
    public class CreaUtente_Request
    {
        public string API_KEY { get; set; }
        public string Utente { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Identifiers of the machine that are sent along with the trial request.
        /// </summary>
        public string HDD_SerialNumber { get; set; }
        public string CPU_ID { get; set; }
        public string Motherboard_SerialNumber { get; set; }
    }

    public class CreaUtente_Response
    {
        public string Errore { get; set; }
        public string Licenza { get; set; }
        /// <summary>
        /// Stays at DateTime.MinValue when the service sends no expiry date.
        /// </summary>
        public DateTime Licenza_Scadenza { get; set; } = DateTime.MinValue;
    }



}
