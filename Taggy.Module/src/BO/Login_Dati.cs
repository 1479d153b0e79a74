/*
 * Carries one cloud account's user, password and licence between the sign-in dialogs.
 */
namespace Taggy.Module.BO
{
    public class Login_Dati
    {
        public string Utente { get; set; }
        public string Password { get; set; }
        public string Licenza { get; set; }
    }
}
