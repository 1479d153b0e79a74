using System;
using System.Windows.Forms;
using Taggy.Manager.Forms;
using Taggy.Module.Cloud;
using Taggy.Module.Forms;

namespace Taggy.Manager
{
    internal static class Program
    {
        /// <summary>
        /// The sign-in and licence check first: when it fails, Form_Login; a sign-in that does not
        /// succeed ends the program. Then the printers.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();

            string errore = Cloud_Helper.Controlla(false).GetAwaiter().GetResult();
            if (errore != null)
            {
                using (Form_Login login = new Form_Login())
                {
                    if (!login.Esegui()) return;
                }
                // The sign-in saved the account; the check now loads its printers.
                errore = Cloud_Helper.Controlla(true).GetAwaiter().GetResult();
                if (errore != null)
                {
                    MessageBox.Show(errore);
                    return;
                }
            }

            Application.Run(new Form_Stampanti());
        }
    }
}
