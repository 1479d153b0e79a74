/*
 * Checks whether a Windows user name and password are accepted by asking the system to log the
 * account on, first interactively and then over the network. The one static method returns true on
 * the first logon type that succeeds, closing the returned token at once, and returns false when
 * both attempts fail.
 */
using System;
using System.Runtime.InteropServices;

namespace Taggy.Installer.Classi
{
    public class Controllo_Credenziali
    {
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(
            string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool CloseHandle(IntPtr handle);

        public static bool Credenziali_Valide(string utente,
                                          string password,
                                          string dominio = ".")
        {
            /*  Flusso:
             *    1. utente+password dell'account da verificare
             *    2. dominio = punto (".") locale
             *    3. tipo-logon = LOGON32_LOGON_INTERACTIVE (2)
             *    4. provider   = LOGON32_PROVIDER_DEFAULT (0)
             *    5. successo → restituisce true
             *    Fallback → se interactive non va, riprova con LOGON32_LOGON_NETWORK (3)    */
            IntPtr tokenUtente = IntPtr.Zero;

            int[] tipiLogon = {
                2,   // LOGON32_LOGON_INTERACTIVE
                3    // LOGON32_LOGON_NETWORK
            };

            foreach (var modo in tipiLogon)
            {
                // Provider 0 lets the system choose the default provider. A failed attempt returns
                // false instead of throwing, so the loop simply moves on to the next logon type.
                if (LogonUser(utente, dominio, password,
                                            modo, 0 /*DEFAULT*/, out tokenUtente))
                {
                    // The token only proves that the logon worked, so it is closed at once to
                    // avoid leaking the handle.
                    CloseHandle(tokenUtente);
                    return true;
                }
            }
            return false;
        }
    }
}
