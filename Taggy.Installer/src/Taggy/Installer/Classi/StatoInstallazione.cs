/*
 * Keeps the installer's shared state in static members, so any code in the process reads and
 * writes the same folder, flags and service-account values.
 */
namespace Taggy.Installer.Classi
{
    public static class StatoInstallazione
    {
        public static string Cartella_Installazione { get; set; }
        public static bool Licenza_Accettata { get; set; }
        public static bool Login_Effettuato { get; set; }
        public static string esecuzServizio_NomeUtente;
        public static string esecuzServizio_Password;
        public static string esecuzServizio_Dominio;
    }
}
