/*
 * Builds a full-size panel that shows a fixed Italian welcome text describing the product and
 * telling the user to press the next button. The constructor runs the designer setup, makes the
 * control fill its parent, and then adds one centered label. Dispose releases the designer
 * container before the base control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Taggy.Installer.UC
{
    public class _01_Benvenuto_Step : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public _01_Benvenuto_Step()
        {
            InitializeComponent();
            // Filling the parent makes the control take up the whole area of whatever host adds
            // it, so the filled, centered label below sits in the middle of that area.
            this.Dock = DockStyle.Fill;

            Label lbl = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Segoe UI", 10, FontStyle.Regular),
                Text = "Benvenuto nell'installazione di Taggy\r\n\r\nTaggy è un software professionale per la progettazione e la stampa di etichette, \r\npensato per soddisfare le esigenze operative di aziende di ogni dimensione.\r\n\r\nCon Taggy puoi creare etichette personalizzate complete di testo, immagini, linee, \r\ncodici a barre, QR code e altri elementi grafici, grazie a un editor   intuitivo e potente.\r\n\r\nIl software gestisce la stampa su stampanti professionali e si integra in modo semplice e sicuro \r\ncon i sistemi gestionali aziendali, garantendo un flusso di lavoro affidabile e automatizzato.\r\n\r\nQuesta procedura guidata ti accompagnerà nell’installazione di Taggy.\r\n\r\nClicca su \"Avanti\" per iniziare."
            };

            // The label is added to Controls rather than to components, so the base Dispose frees
            // it along with the control.
            Controls.Add(lbl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();

            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
