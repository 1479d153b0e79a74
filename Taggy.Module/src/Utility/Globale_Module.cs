/*
 * Holds process-wide static values: the common folder path, log file name, registry key name,
 * background service name, printer list and one shared label-printing helper.
 */
using System.Collections.Generic;
using Taggy.Module.BO;


namespace Taggy.Module.Utility
{
    public static class Globale_Module
    {

        /// <summary>
        /// Static field initializers run before this body, so Cartella_Comune ends up with the
        /// found-or-created folder, not the null in its declaration.
        /// </summary>
        static Globale_Module()
        {
            Globale_Module.Cartella_Comune = Utility_Module.TrovaOCrea_CartellaProgramma("Taggy_Comune");
        }
        public static List<L_STAMPANTI> Stampanti { get; set; } = new List<L_STAMPANTI>();

        public static Impostazioni_Designer Impostazioni_Designer = null;
        public static string NomeFile_Log = "Taggy_Log.txt";
        public static string Cartella_Comune = null;

        public static string ChiaveDiRegistro_CartellaComune = "Cartella_Comune";
        public static string Servizio_Background_Nome = "Taggy.Servizio";

        public static StampaEtichetta_Helper StampaEtic_Helper = new StampaEtichetta_Helper();


    }
}
