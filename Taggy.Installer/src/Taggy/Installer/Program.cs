using System;
using System.Windows.Forms;
using Taggy.Installer.UC;

namespace Taggy.Installer
{
    internal static class Program
    {
        /// <summary>
        /// The wizard; with "disinstalla", the command of the uninstall entry, the uninstall.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            if (args.Length > 0 && args[0] == "disinstalla")
            {
                string err = _06_Installazione_Step.Disinstalla();
                MessageBox.Show(err ?? "Taggy è stato disinstallato.");
                return;
            }

            Application.Run(new InstallerForm());
        }
    }
}
