/*
 * Starts the label designer with visual styles, running Form_Principale as the main window until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace Taggy.Designer.Forms;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new Form_Principale());
    }
}
