/*
 * Shows read-only licence text above a checkbox docked at the bottom, and publishes the user's
 * acceptance in two places. The constructor builds the controls, fills the parent, then loads the
 * text. Each tick or untick first stores the new value in
 * Classi.StatoInstallazione.Licenza_Accettata and then raises LicenseAcceptedChanged. A listener
 * reacting to the event can therefore already read the updated shared flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Taggy.Installer.UC
{
    public class _02_Licenza_Step : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private System.Windows.Forms.CheckBox checkBox1;

        /// <summary>
        /// Raised with the checkbox's new state after the shared flag has been written. The
        /// null-conditional invoke means the control works with no subscriber at all.
        /// </summary>
        public event Action<bool> LicenseAcceptedChanged;

        public _02_Licenza_Step()
        {
            InitializeComponent();
            Dock = System.Windows.Forms.DockStyle.Fill;
            // Set after InitializeComponent so memoEdit1 already exists. The memo is read-only, so
            // this assignment is the only source of its content.
            memoEdit1.Text = Licenza();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The handler is attached only to checkBox1, so sender is that checkbox. The as-cast
            // would yield null for any other sender, and the next line would then throw.
            CheckBox cb = sender as CheckBox;
            Classi.StatoInstallazione.Licenza_Accettata = cb.Checked;
            LicenseAcceptedChanged?.Invoke(cb.Checked);

        }

        /// <summary>
        /// Returns the whole licence as one concatenated constant. The CRLF pairs give each
        /// paragraph and blank separator its own line in the multi-line memo.
        /// </summary>
        private string Licenza()
        {
            return   "CONTRATTO DI LICENZA CON L'UTENTE FINALE (EULA)\r\n" 
                    +"\r\n"
                    +"IMPORTANTE: Leggere attentamente questo Contratto di Licenza con l’Utente\r\n"
                    +"Finale (“EULA”) prima di installare o utilizzare il software “Taggy”.\r\n"
                    +"\r\n"
                    +"Questo EULA è un accordo legale tra te (sia persona fisica che giuridica) e\r\n"
                    +"il proprietario del software “Taggy”, Mario Rossi, che ha sviluppato il\r\n"
                    +"software come soggetto privato.\r\n"
                    +"\r\n"
                    +"L'acquisto del software può avvenire tramite rivenditori autorizzati, i\r\n"
                    +"quali si occupano della gestione commerciale (pagamenti, consegna,\r\n"
                    +"fatturazione, supporto iniziale). Questo contratto riguarda unicamente i\r\n"
                    +"diritti e doveri legati all’utilizzo del software.\r\n"
                    +"\r\n"
                    +"Installando o utilizzando Taggy, accetti i termini di questo contratto. In\r\n"
                    +"caso contrario, non installare né utilizzare il software.\r\n"
                    +"\r\n"
                    +"1. LICENZA D’USO\r\n"
                    +"Ti viene concessa una licenza non esclusiva, non trasferibile e revocabile\r\n"
                    +"per installare e utilizzare una copia del software “Taggy” su un singolo\r\n"
                    +"dispositivo, per scopi personali o professionali, in base alla licenza\r\n"
                    +"acquistata.\r\n"
                    +"\r\n"
                    +"2. PROPRIETÀ INTELLETTUALE\r\n"
                    +"Il software Taggy è di proprietà esclusiva di Mario Rossi ed è protetto\r\n"
                    +"dalle leggi italiane e internazionali sul diritto d’autore. Nessun diritto\r\n"
                    +"di proprietà è trasferito con questa licenza.\r\n"
                    +"\r\n"
                    +"3. LIMITAZIONI\r\n"
                    +"Non è consentito:\r\n"
                    +"- Copiare, modificare o distribuire il software, in tutto o in parte.\r\n"
                    +"- Eseguire reverse engineering, decompilare o disassemblare il software.\r\n"
                    +"- Utilizzare il software per scopi illegali o in violazione di normative.\r\n"
                    +"- Rivendere o cedere la licenza senza autorizzazione scritta.\r\n"
                    +"\r\n"
                    +"4. GARANZIA\r\n"
                    +"Il software viene fornito “così com’è”, senza alcuna garanzia, espressa o\r\n"
                    +"implicita, incluse, a titolo esemplificativo, garanzie di idoneità a uno\r\n"
                    +"scopo particolare o di assenza di difetti.\r\n"
                    +"\r\n"
                    +"5. LIMITAZIONE DI RESPONSABILITÀ\r\n"
                    +"In nessun caso Mario Rossi potrà essere ritenuto responsabile per danni\r\n"
                    +"diretti o indiretti derivanti dall’uso o dall’impossibilità di utilizzo del\r\n"
                    +"software.\r\n"
                    +"\r\n"
                    +"6. RISOLUZIONE\r\n"
                    +"La presente licenza è valida fino alla sua risoluzione. Potrà essere\r\n"
                    +"risolta automaticamente senza preavviso in caso di violazione di una\r\n"
                    +"qualsiasi clausola del presente EULA.\r\n"
                    +"\r\n"
                    +"7. LEGGE APPLICABILE E FORO COMPETENTE\r\n"
                    +"Questo contratto è regolato dalla legge italiana. Per qualsiasi controversia\r\n"
                    +"sarà competente in via esclusiva il foro di [INSERISCI CITTÀ].\r\n"
                    +"\r\n"
                    +"ACCETTANDO QUESTO CONTRATTO, DICHIARI DI AVER LETTO, COMPRESO E ACCETTATO\r\n"
                    +"TUTTI I TERMINI E LE CONDIZIONI DEL PRESENTE EULA.";
        }

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose call. base.Dispose then
        /// releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the memo fills the control and the checkbox docks to the bottom with 5
        /// px left padding. Adding memoEdit1 before checkBox1 matters, because WinForms docks the
        /// last-added control first. The bottom box therefore takes its 31 px strip, and the Fill
        /// memo gets the remaining 234 - 31 = 203 px.
        /// </summary>
        private void InitializeComponent()
        {
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // memoEdit1
            // 
            this.memoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEdit1.Location = new System.Drawing.Point(0, 0);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.memoEdit1.Properties.Appearance.Options.UseFont = true;
            this.memoEdit1.Properties.ReadOnly = true;
            this.memoEdit1.Size = new System.Drawing.Size(316, 203);
            this.memoEdit1.TabIndex = 0;
            // 
            // checkBox1
            // 
            this.checkBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(0, 203);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.checkBox1.Size = new System.Drawing.Size(316, 31);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "Accetto i termini della licenza";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // _02_Licenza_Step
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memoEdit1);
            this.Controls.Add(this.checkBox1);
            this.Name = "LicenseStep";
            this.Size = new System.Drawing.Size(316, 234);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
