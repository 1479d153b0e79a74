using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Taggy.Module.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Taggy.Tests
{
    /// <summary>
    /// What the tests share: the database connection, private members, mouse events and modal dialogs.
    /// </summary>
    public static class Aiuto
    {
        private static bool connesso;

        public static void Connetti()
        {
            if (connesso) return;
            string err = null;
            Utility_Module.Connetti_XPO(ref err);
            Assert.Null(err);
            connesso = true;
        }

        public static T Campo<T>(object oggetto, string nome)
        {
            return (T)oggetto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oggetto);
        }

        public static object Chiama(object oggetto, string metodo, params object[] argomenti)
        {
            return oggetto.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(oggetto, argomenti);
        }

        /// <summary>A drag with the left button from one point of the control to another.</summary>
        public static void Trascina(Control c, int x1, int y1, int x2, int y2)
        {
            Chiama(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            Chiama(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Chiama(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        /// <summary>
        /// Runs azione on the first visible form of type T as soon as it opens, for a dialog that a call
        /// shows modally.
        /// </summary>
        public static void Quando_Aperto<T>(Action<T> azione, Func<T, bool> quale = null) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (quale == null || quale(f)));
                if (form == null) return;
                timer.Stop();
                azione(form);
            };
            timer.Start();
        }

        /// <summary>Closes the next message box, and keeps its text for the test.</summary>
        public static void Chiudi_MessageBox(Action<string> testo = null)
        {
            Quando_Aperto<Form>(f => { testo?.Invoke(f.Text); f.Close(); }, f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// A call of the cloud, waited for on a pool thread: the test stays on its thread, where Mono's
        /// Windows Forms keep the one control that every form's answer is posted to.
        /// </summary>
        public static T Attendi<T>(Func<Task<T>> chiamata)
        {
            return Task.Run(chiamata).GetAwaiter().GetResult();
        }

        public static void Clic(Form form, string pulsante)
        {
            ((Button)Campo<object>(form, pulsante)).PerformClick();
        }
    }
}
