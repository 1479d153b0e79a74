/*
 * Lets the user pair each entry of the shared printer list, shown by its NOME_INTERNO, with an
 * installed system printer stored in NOME_REALE. When the form is shown, it binds the grid to
 * Globale_Module.Stampanti, fills the lookup with the system printers and keeps a positional copy
 * of every NOME_REALE. OK sends the list to the cloud and closes only when no error comes back.
 * Any other close writes the copied names back, and OnFormClosing refuses to close while the save
 * is pending.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Taggy.Manager.Utility;
using Taggy.Module.BO;
using Taggy.Module.Cloud;
using Taggy.Module.Utility;

namespace Taggy.Manager.Forms

{
    public class Form_Stampanti : RibbonForm
    {
        /// <summary>
        /// System printers listed when the form is shown; the NOME_REALE lookup shows their Nome
        /// and Porta.
        /// </summary>
        private List<InfoStampante> ElencoStampanti_Sistema;

        /// <summary>
        /// Set when the form is shown, with one entry per printer in list order; only NOME_REALE is
        /// filled in each copy.
        /// </summary>
        private List<L_STAMPANTI> lista_Memo;

        private System.ComponentModel.IContainer components;
        private RibbonControl ribbonControl1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonPageGroup ribbonPageGroup2;
        private RibbonStatusBar ribbonStatusBar1;
        private RibbonPage ribbonPage2;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private GridControl gridControl_Stampanti;
        private GridView gridView_Stampanti;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit1;
        private GridView repositoryItemGridLookUpEdit1View;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private PanelControl panelControl1;
        private PanelControl panelControl3;
        private SimpleButton simpleButton_Annulla;
        private PanelControl panelControl2;
        private SimpleButton simpleButton_OK;

        public Form_Stampanti()
        {
            InitializeComponent();
            // Reuses the icon associated with the running executable.
            this.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }

        private void Form_Stampanti_Shown(object sender, EventArgs e)
        {
            try
            {
                // The finally block resets the cursor even if binding or listing the printers
                // throws.
                this.UseWaitCursor = true;
                // The grid edits the shared printer list in place, so every change applies at once
                // and Cancel has to undo it.
                gridControl_Stampanti.DataSource = Globale_Module.Stampanti;
                ElencoStampanti_Sistema = StampantiHelper.ElencaStampanti();
                // The lookup uses Nome as both display and value, so NOME_REALE receives the
                // chosen printer's name.
                repositoryItemGridLookUpEdit1.DataSource = ElencoStampanti_Sistema;
                // The snapshot is taken after binding so it holds the values the dialog opened
                // with.
                Memorizza_MemoStampanti();
            }
            finally
            {
                this.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Copies only NOME_REALE, kept in list order; the restore matches entries by position.
        /// </summary>
        private void Memorizza_MemoStampanti()
        {
            lista_Memo = new List<L_STAMPANTI>();
            foreach (L_STAMPANTI stampante in Globale_Module.Stampanti)
            {
                L_STAMPANTI copia = new L_STAMPANTI();
                copia.NOME_REALE = stampante.NOME_REALE;
                lista_Memo.Add(copia);
            }
        }

        /// <summary>
        /// Expects Globale_Module.Stampanti to keep the same count and order it had when the
        /// snapshot was taken.
        /// </summary>
        private void Ripristina_MemoStampanti()
        {
            // The live list's count bounds the loop; with three printers, indices 0 to 2 take back
            // snapshot entries 0 to 2.
            for (int i = 0; i < Globale_Module.Stampanti.Count; i++)
            {
                Globale_Module.Stampanti[i].NOME_REALE = lista_Memo[i].NOME_REALE;
            }
        }

        /// <summary>
        /// Modal: returns only after the dialog has closed, leaving DialogResult OK after a
        /// successful save.
        /// </summary>
        public void Esegui()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Only the focused row is tinted, with a stronger colour while the grid holds focus; every
        /// other row is white.
        /// </summary>
        private void gridView_Stampanti_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            Color colore = Color.White;
            GridView vista = (GridView)sender;
            // Rows other than the focused one keep the default white.
            if (e.RowHandle == vista.FocusedRowHandle)
            {
                // ActiveControl is the grid control only while the grid itself has focus, for
                // example not while the OK button is focused.
                if (this.ActiveControl == vista.GridControl)
                {
                    colore = Globale_Manager.Col_Azzurrino_Selezionato;
                }
                else
                {
                    colore = Globale_Manager.Col_Grigino_SelezionatoNonFocussato;
                }
            }
            e.Appearance.BackColor = colore;
        }

        private void simpleButton_Annulla_Click(object sender, EventArgs e)
        {
            // Close then reaches OnFormClosing with DialogResult Cancel, which comes from the
            // button, so the restore runs a second time and writes the same values again.
            Ripristina_MemoStampanti();
            this.Close();
        }

        /// <summary>
        /// A null or empty result means success; on error the dialog stays open with the edits
        /// kept, so the save can be retried or cancelled.
        /// </summary>
        private async void simpleButton_OK_Click(object sender, EventArgs e)
        {
            // The buttons wait for the cloud's answer, so the list is neither restored nor sent twice meanwhile.
            simpleButton_OK.Enabled = simpleButton_Annulla.Enabled = false;
            String errore = await Cloud_Helper.AggiornaStampanti_SulCloud(Globale_Module.Stampanti);
            // Both buttons are re-enabled before the error check because OnFormClosing cancels any
            // close while OK is disabled.
            simpleButton_OK.Enabled = simpleButton_Annulla.Enabled = true;
            if (!String.IsNullOrEmpty(errore))
            {
                MessageBox.Show(errore);
                return;
            }
            // With DialogResult set to OK, OnFormClosing keeps the edited names instead of
            // restoring them.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closed in any way other than a saved OK (Annulla, the close box), the edits are undone; while
        /// the cloud save runs, the dialog stays open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // OK's Enabled state is the pending-save flag: both buttons are disabled together only
            // while the cloud call is awaited.
            if (!simpleButton_OK.Enabled) e.Cancel = true;
            else if (this.DialogResult != DialogResult.OK) Ripristina_MemoStampanti();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// components holds barAndDockingController1, so disposing it releases that controller as
        /// well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a read-only NOME_INTERNO column, an editable NOME_REALE column using
        /// the lookup, and Annulla carrying DialogResult Cancel. Sorting, grouping and filtering
        /// are turned off, and the Shown, RowCellStyle and button Click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl1 = new RibbonControl();
            this.ribbonPage1 = new RibbonPage();
            this.ribbonPageGroup1 = new RibbonPageGroup();
            this.ribbonPageGroup2 = new RibbonPageGroup();
            this.ribbonStatusBar1 = new RibbonStatusBar();
            this.ribbonPage2 = new RibbonPage();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.gridControl_Stampanti = new GridControl();
            this.gridView_Stampanti = new GridView();
            this.gridColumn1 = new GridColumn();
            this.gridColumn2 = new GridColumn();
            this.repositoryItemGridLookUpEdit1 = new RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit1View = new GridView();
            this.gridColumn3 = new GridColumn();
            this.gridColumn4 = new GridColumn();
            this.panelControl1 = new PanelControl();
            this.panelControl3 = new PanelControl();
            this.simpleButton_Annulla = new SimpleButton();
            this.panelControl2 = new PanelControl();
            this.simpleButton_OK = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_Stampanti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Stampanti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.EmptyAreaImageOptions.ImagePadding = new Padding(40, 42, 40, 42);
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem});
            this.ribbonControl1.Location = new Point(0, 0);
            this.ribbonControl1.Margin = new Padding(4);
            this.ribbonControl1.MaxItemId = 1;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.OptionsMenuMinWidth = 440;
            this.ribbonControl1.Pages.AddRange(new RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.Size = new Size(817, 32);
            this.ribbonControl1.StatusBar = this.ribbonStatusBar1;
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "ribbonPageGroup1";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "ribbonPageGroup2";
            // 
            // ribbonStatusBar1
            // 
            this.ribbonStatusBar1.Location = new Point(0, 416);
            this.ribbonStatusBar1.Margin = new Padding(4);
            this.ribbonStatusBar1.Name = "ribbonStatusBar1";
            this.ribbonStatusBar1.Ribbon = this.ribbonControl1;
            this.ribbonStatusBar1.Size = new Size(817, 24);
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "ribbonPage2";
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.AppearancesRibbon.Editor.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.Editor.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.FormCaption.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.FormCaption.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.Item.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.Item.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemDescription.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.ItemDescription.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemDisabled.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.ItemDisabled.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemHovered.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.ItemHovered.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemPressed.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.ItemPressed.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageCategory.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.barAndDockingController1.AppearancesRibbon.PageCategory.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageGroupCaption.Font = new Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageGroupCaption.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageHeader.Font = new Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageHeader.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageHeaderHovered.Font = new Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageHeaderHovered.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageHeaderSelected.Font = new Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageHeaderSelected.Options.UseFont = true;
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // gridControl_Stampanti
            // 
            this.gridControl_Stampanti.Dock = DockStyle.Fill;
            this.gridControl_Stampanti.EmbeddedNavigator.Margin = new Padding(2, 1, 2, 1);
            this.gridControl_Stampanti.Location = new Point(0, 32);
            this.gridControl_Stampanti.MainView = this.gridView_Stampanti;
            this.gridControl_Stampanti.MenuManager = this.ribbonControl1;
            this.gridControl_Stampanti.Name = "gridControl_Stampanti";
            this.gridControl_Stampanti.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemGridLookUpEdit1});
            this.gridControl_Stampanti.Size = new Size(817, 331);
            this.gridControl_Stampanti.TabIndex = 4;
            this.gridControl_Stampanti.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_Stampanti});
            // 
            // gridView_Stampanti
            // 
            this.gridView_Stampanti.Appearance.HeaderPanel.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gridView_Stampanti.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView_Stampanti.Appearance.Row.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.gridView_Stampanti.Appearance.Row.Options.UseFont = true;
            this.gridView_Stampanti.Columns.AddRange(new GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridView_Stampanti.FocusRectStyle = DrawFocusRectStyle.None;
            this.gridView_Stampanti.GridControl = this.gridControl_Stampanti;
            this.gridView_Stampanti.Name = "gridView_Stampanti";
            this.gridView_Stampanti.OptionsCustomization.AllowColumnMoving = false;
            this.gridView_Stampanti.OptionsCustomization.AllowColumnResizing = false;
            this.gridView_Stampanti.OptionsCustomization.AllowFilter = false;
            this.gridView_Stampanti.OptionsCustomization.AllowGroup = false;
            this.gridView_Stampanti.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView_Stampanti.OptionsCustomization.AllowSort = false;
            this.gridView_Stampanti.OptionsDetail.EnableMasterViewMode = false;
            this.gridView_Stampanti.OptionsView.ShowGroupPanel = false;
            this.gridView_Stampanti.OptionsView.ShowIndicator = false;
            this.gridView_Stampanti.RowCellStyle += new RowCellStyleEventHandler(this.gridView_Stampanti_RowCellStyle);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Nome";
            this.gridColumn1.FieldName = "NOME_INTERNO";
            this.gridColumn1.Fixed = FixedStyle.Left;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 212;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Stampante";
            this.gridColumn2.ColumnEdit = this.repositoryItemGridLookUpEdit1;
            this.gridColumn2.FieldName = "NOME_REALE";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 601;
            // 
            // repositoryItemGridLookUpEdit1
            // 
            this.repositoryItemGridLookUpEdit1.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.repositoryItemGridLookUpEdit1.Appearance.Options.UseFont = true;
            this.repositoryItemGridLookUpEdit1.AppearanceDropDown.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.repositoryItemGridLookUpEdit1.AppearanceDropDown.Options.UseFont = true;
            this.repositoryItemGridLookUpEdit1.AutoHeight = false;
            this.repositoryItemGridLookUpEdit1.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.repositoryItemGridLookUpEdit1.DisplayMember = "Nome";
            this.repositoryItemGridLookUpEdit1.Name = "repositoryItemGridLookUpEdit1";
            this.repositoryItemGridLookUpEdit1.NullText = "";
            this.repositoryItemGridLookUpEdit1.PopupView = this.repositoryItemGridLookUpEdit1View;
            this.repositoryItemGridLookUpEdit1.ValueMember = "Nome";
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.Appearance.HeaderPanel.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.repositoryItemGridLookUpEdit1View.Appearance.HeaderPanel.Options.UseFont = true;
            this.repositoryItemGridLookUpEdit1View.Columns.AddRange(new GridColumn[] {
            this.gridColumn3,
            this.gridColumn4});
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsEditForm.PopupEditFormWidth = 100;
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "Nome";
            this.gridColumn3.FieldName = "Nome";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "Porta";
            this.gridColumn4.FieldName = "Porta";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 1;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.panelControl3);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new Point(0, 363);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(817, 53);
            this.panelControl1.TabIndex = 7;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.simpleButton_Annulla);
            this.panelControl3.Dock = DockStyle.Left;
            this.panelControl3.Location = new Point(2, 2);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Padding = new Padding(5);
            this.panelControl3.Size = new Size(112, 49);
            this.panelControl3.TabIndex = 4;
            // 
            // simpleButton_Annulla
            // 
            this.simpleButton_Annulla.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton_Annulla.Appearance.Options.UseFont = true;
            this.simpleButton_Annulla.DialogResult = DialogResult.Cancel;
            this.simpleButton_Annulla.Dock = DockStyle.Fill;
            this.simpleButton_Annulla.Location = new Point(5, 5);
            this.simpleButton_Annulla.Name = "simpleButton_Annulla";
            this.simpleButton_Annulla.Size = new Size(102, 39);
            this.simpleButton_Annulla.TabIndex = 0;
            this.simpleButton_Annulla.Text = "Annulla";
            this.simpleButton_Annulla.Click += new EventHandler(this.simpleButton_Annulla_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.simpleButton_OK);
            this.panelControl2.Dock = DockStyle.Right;
            this.panelControl2.Location = new Point(703, 2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new Padding(5);
            this.panelControl2.Size = new Size(112, 49);
            this.panelControl2.TabIndex = 3;
            // 
            // simpleButton_OK
            // 
            this.simpleButton_OK.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton_OK.Appearance.Options.UseFont = true;
            this.simpleButton_OK.Dock = DockStyle.Fill;
            this.simpleButton_OK.Location = new Point(5, 5);
            this.simpleButton_OK.Name = "simpleButton_OK";
            this.simpleButton_OK.Size = new Size(102, 39);
            this.simpleButton_OK.TabIndex = 0;
            this.simpleButton_OK.Text = "OK";
            this.simpleButton_OK.Click += new EventHandler(this.simpleButton_OK_Click);
            // 
            // Form_Stampanti
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(8F, 18F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(817, 440);
            this.Controls.Add(this.gridControl_Stampanti);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.ribbonStatusBar1);
            this.Controls.Add(this.ribbonControl1);
            this.Font = new Font("Tahoma", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Stampanti";
            this.Ribbon = this.ribbonControl1;
            this.RibbonVisibility = RibbonVisibility.Hidden;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar1;
            this.Text = "Stampanti";
            this.Shown += new EventHandler(this.Form_Stampanti_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_Stampanti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_Stampanti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
