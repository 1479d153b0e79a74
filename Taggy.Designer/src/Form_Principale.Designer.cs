using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;


namespace Taggy.Designer.Forms;

partial class Form_Principale
{
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Principale));
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.panel_Principale = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl_Zoom = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.ribbonPage_Home = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barCheckItem_Linea = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Rettangolo = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Testo = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Seleziona = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Immagine = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_BarCode = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_QRCode = new DevExpress.XtraBars.BarCheckItem();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItem_Stampa = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItem_Proprietà = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage_File = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItem_Apri = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_Salva = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonItem_Impostazioni = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem2 = new DevExpress.XtraBars.BarCheckItem();
            this.panelControl_ProprietaMain = new DevExpress.XtraEditors.PanelControl();
            this.propertyGridControl1 = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_Principale)).BeginInit();
            this.panel_Principale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_ProprietaMain)).BeginInit();
            this.panelControl_ProprietaMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.AppearancesRibbon.Editor.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.Editor.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.FormCaption.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.FormCaption.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.Item.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.Item.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemDescription.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.ItemDescription.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemDisabled.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.ItemDisabled.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemHovered.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.ItemHovered.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.ItemPressed.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.ItemPressed.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageCategory.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageCategory.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageGroupCaption.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageGroupCaption.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageHeader.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageHeader.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageHeaderHovered.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageHeaderHovered.Options.UseFont = true;
            this.barAndDockingController1.AppearancesRibbon.PageHeaderSelected.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.barAndDockingController1.AppearancesRibbon.PageHeaderSelected.Options.UseFont = true;
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            // 
            // panel_Principale
            // 
            this.panel_Principale.Controls.Add(this.panelControl1);
            this.panel_Principale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Principale.Location = new System.Drawing.Point(0, 170);
            this.panel_Principale.Name = "panel_Principale";
            this.panel_Principale.Size = new System.Drawing.Size(970, 575);
            this.panel_Principale.TabIndex = 2;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl_Zoom);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(2, 549);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panelControl1.Size = new System.Drawing.Size(966, 24);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl_Zoom
            // 
            this.labelControl_Zoom.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.labelControl_Zoom.Appearance.Options.UseFont = true;
            this.labelControl_Zoom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl_Zoom.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelControl_Zoom.Location = new System.Drawing.Point(45, 2);
            this.labelControl_Zoom.Name = "labelControl_Zoom";
            this.labelControl_Zoom.Size = new System.Drawing.Size(85, 20);
            this.labelControl_Zoom.TabIndex = 1;
            this.labelControl_Zoom.Text = "100%";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelControl2.Location = new System.Drawing.Point(5, 2);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(40, 20);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Zoom:";
            // 
            // ribbonPage_Home
            // 
            this.ribbonPage_Home.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup3,
            this.ribbonPageGroup4});
            this.ribbonPage_Home.Name = "ribbonPage_Home";
            this.ribbonPage_Home.Text = "Home";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_Linea);
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_Rettangolo);
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_Testo);
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_Seleziona);
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_Immagine);
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_BarCode);
            this.ribbonPageGroup1.ItemLinks.Add(this.barCheckItem_QRCode);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Disegno";
            // 
            // barCheckItem_Linea
            // 
            this.barCheckItem_Linea.Caption = "Linea";
            this.barCheckItem_Linea.GroupIndex = 1;
            this.barCheckItem_Linea.Id = 16;
            this.barCheckItem_Linea.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Linea.ImageOptions.Image")));
            this.barCheckItem_Linea.Name = "barCheckItem_Linea";
            this.barCheckItem_Linea.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // barCheckItem_Rettangolo
            // 
            this.barCheckItem_Rettangolo.Caption = "Rettangolo";
            this.barCheckItem_Rettangolo.GroupIndex = 1;
            this.barCheckItem_Rettangolo.Id = 15;
            this.barCheckItem_Rettangolo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Rettangolo.ImageOptions.Image")));
            this.barCheckItem_Rettangolo.Name = "barCheckItem_Rettangolo";
            this.barCheckItem_Rettangolo.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // barCheckItem_Testo
            // 
            this.barCheckItem_Testo.Caption = "Testo";
            this.barCheckItem_Testo.GroupIndex = 1;
            this.barCheckItem_Testo.Id = 17;
            this.barCheckItem_Testo.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Testo.ImageOptions.Image")));
            this.barCheckItem_Testo.Name = "barCheckItem_Testo";
            this.barCheckItem_Testo.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // barCheckItem_Seleziona
            // 
            this.barCheckItem_Seleziona.BindableChecked = true;
            this.barCheckItem_Seleziona.Caption = "Seleziona";
            this.barCheckItem_Seleziona.Checked = true;
            this.barCheckItem_Seleziona.GroupIndex = 1;
            this.barCheckItem_Seleziona.Id = 22;
            this.barCheckItem_Seleziona.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Seleziona.ImageOptions.Image")));
            this.barCheckItem_Seleziona.Name = "barCheckItem_Seleziona";
            this.barCheckItem_Seleziona.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // barCheckItem_Immagine
            // 
            this.barCheckItem_Immagine.Caption = "Immagine";
            this.barCheckItem_Immagine.GroupIndex = 1;
            this.barCheckItem_Immagine.Id = 28;
            this.barCheckItem_Immagine.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_Immagine.ImageOptions.Image")));
            this.barCheckItem_Immagine.Name = "barCheckItem_Immagine";
            this.barCheckItem_Immagine.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // barCheckItem_BarCode
            // 
            this.barCheckItem_BarCode.Caption = "BarCode";
            this.barCheckItem_BarCode.GroupIndex = 1;
            this.barCheckItem_BarCode.Id = 29;
            this.barCheckItem_BarCode.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barCheckItem_BarCode.ImageOptions.Image")));
            this.barCheckItem_BarCode.Name = "barCheckItem_BarCode";
            this.barCheckItem_BarCode.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // barCheckItem_QRCode
            // 
            this.barCheckItem_QRCode.Caption = "QC";
            this.barCheckItem_QRCode.GroupIndex = 1;
            this.barCheckItem_QRCode.Id = 30;
            this.barCheckItem_QRCode.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 6.75F);
            this.barCheckItem_QRCode.ItemAppearance.Normal.Options.UseFont = true;
            this.barCheckItem_QRCode.Name = "barCheckItem_QRCode";
            this.barCheckItem_QRCode.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_SelezionaStrumento_CheckedChanged);
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItem_Stampa);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Stampa";
            // 
            // barButtonItem_Stampa
            // 
            this.barButtonItem_Stampa.Caption = "Stampa";
            this.barButtonItem_Stampa.Id = 6;
            this.barButtonItem_Stampa.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Stampa.ImageOptions.Image")));
            this.barButtonItem_Stampa.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Stampa.ImageOptions.LargeImage")));
            this.barButtonItem_Stampa.LargeWidth = 60;
            this.barButtonItem_Stampa.Name = "barButtonItem_Stampa";
            this.barButtonItem_Stampa.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Stampa_ItemClick);
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonItem_Proprietà);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "Documento";
            // 
            // barButtonItem_Proprietà
            // 
            this.barButtonItem_Proprietà.Caption = "Proprietà";
            this.barButtonItem_Proprietà.Id = 27;
            this.barButtonItem_Proprietà.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Proprietà.ImageOptions.Image")));
            this.barButtonItem_Proprietà.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Proprietà.ImageOptions.LargeImage")));
            this.barButtonItem_Proprietà.Name = "barButtonItem_Proprietà";
            this.barButtonItem_Proprietà.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Proprietà_ItemClick);
            // 
            // ribbonPage_File
            // 
            this.ribbonPage_File.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup2,
            this.ribbonPageGroup5});
            this.ribbonPage_File.Name = "ribbonPage_File";
            this.ribbonPage_File.Text = "File";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_Apri);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem_Salva);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            // 
            // barButtonItem_Apri
            // 
            this.barButtonItem_Apri.Caption = "Apri";
            this.barButtonItem_Apri.Id = 4;
            this.barButtonItem_Apri.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Apri.ImageOptions.Image")));
            this.barButtonItem_Apri.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Apri.ImageOptions.LargeImage")));
            this.barButtonItem_Apri.LargeWidth = 60;
            this.barButtonItem_Apri.Name = "barButtonItem_Apri";
            this.barButtonItem_Apri.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Apri_ItemClick);
            // 
            // barButtonItem_Salva
            // 
            this.barButtonItem_Salva.Caption = "Salva";
            this.barButtonItem_Salva.Id = 3;
            this.barButtonItem_Salva.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Salva.ImageOptions.Image")));
            this.barButtonItem_Salva.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Salva.ImageOptions.LargeImage")));
            this.barButtonItem_Salva.LargeWidth = 60;
            this.barButtonItem_Salva.Name = "barButtonItem_Salva";
            this.barButtonItem_Salva.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Salva_ItemClick);
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.ItemLinks.Add(this.barButtonItem_Impostazioni);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            // 
            // barButtonItem_Impostazioni
            // 
            this.barButtonItem_Impostazioni.Caption = "Impostazioni";
            this.barButtonItem_Impostazioni.Id = 31;
            this.barButtonItem_Impostazioni.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Impostazioni.ImageOptions.Image")));
            this.barButtonItem_Impostazioni.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_Impostazioni.ImageOptions.LargeImage")));
            this.barButtonItem_Impostazioni.Name = "barButtonItem_Impostazioni";
            this.barButtonItem_Impostazioni.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_Impostazioni_ItemClick);
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Id = 13;
            this.barButtonItem3.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem3.ImageOptions.Image")));
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.Controller = this.barAndDockingController1;
            this.ribbonControl1.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(106, 115, 106, 115);
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.barButtonItem_Salva,
            this.barButtonItem_Apri,
            this.barButtonItem_Stampa,
            this.barButtonItem3,
            this.barCheckItem_Rettangolo,
            this.barCheckItem_Linea,
            this.barCheckItem_Testo,
            this.barCheckItem1,
            this.barCheckItem2,
            this.barCheckItem_Seleziona,
            this.barButtonItem_Proprietà,
            this.barCheckItem_Immagine,
            this.barCheckItem_BarCode,
            this.barCheckItem_QRCode,
            this.barButtonItem_Impostazioni});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(11, 12, 11, 12);
            this.ribbonControl1.MaxItemId = 32;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.OptionsMenuMinWidth = 1207;
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage_File,
            this.ribbonPage_Home});
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl1.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl1.Size = new System.Drawing.Size(1264, 170);
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Below;
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "barCheckItem1";
            this.barCheckItem1.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.barCheckItem1.GroupIndex = 1;
            this.barCheckItem1.Id = 20;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // barCheckItem2
            // 
            this.barCheckItem2.Caption = "barCheckItem2";
            this.barCheckItem2.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.barCheckItem2.GroupIndex = 1;
            this.barCheckItem2.Id = 21;
            this.barCheckItem2.Name = "barCheckItem2";
            // 
            // panelControl_ProprietaMain
            // 
            this.panelControl_ProprietaMain.Controls.Add(this.propertyGridControl1);
            this.panelControl_ProprietaMain.Controls.Add(this.labelControl1);
            this.panelControl_ProprietaMain.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl_ProprietaMain.Location = new System.Drawing.Point(970, 170);
            this.panelControl_ProprietaMain.Name = "panelControl_ProprietaMain";
            this.panelControl_ProprietaMain.Size = new System.Drawing.Size(294, 575);
            this.panelControl_ProprietaMain.TabIndex = 4;
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.AutoGenerateRows = false;
            this.propertyGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.propertyGridControl1.Location = new System.Drawing.Point(2, 28);
            this.propertyGridControl1.MenuManager = this.ribbonControl1;
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.OptionsBehavior.AllowCollapseRows = false;
            this.propertyGridControl1.OptionsBehavior.AllowSort = false;
            this.propertyGridControl1.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propertyGridControl1.OptionsBehavior.ResizeHeaderPanel = false;
            this.propertyGridControl1.OptionsBehavior.ResizeRowHeaders = false;
            this.propertyGridControl1.OptionsBehavior.ResizeRowValues = false;
            this.propertyGridControl1.OptionsCollectionEditor.AllowMultiSelect = false;
            this.propertyGridControl1.OptionsCollectionEditor.AllowSearch = false;
            this.propertyGridControl1.OptionsFind.ShowFindButton = false;
            this.propertyGridControl1.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.False;
            this.propertyGridControl1.Size = new System.Drawing.Size(290, 545);
            this.propertyGridControl1.TabIndex = 3;
            this.propertyGridControl1.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.propertyGridControl1_CellValueChanged);
            this.propertyGridControl1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.propertyGridControl1_ValidatingEditor);
            this.propertyGridControl1.Leave += new System.EventHandler(this.propertyGridControl1_Leave);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl1.Location = new System.Drawing.Point(2, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(290, 26);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Proprietà";
            // 
            // Form_Principale
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 745);
            this.Controls.Add(this.panel_Principale);
            this.Controls.Add(this.panelControl_ProprietaMain);
            this.Controls.Add(this.ribbonControl1);
            this.Font = new System.Drawing.Font("Tahoma", 10.2F);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "Form_Principale";
            this.Ribbon = this.ribbonControl1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Taggy - Designer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Principale_FormClosing);
            this.Shown += new System.EventHandler(this.Form_Principale_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_Principale_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel_Principale)).EndInit();
            this.panel_Principale.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl_ProprietaMain)).EndInit();
            this.panelControl_ProprietaMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion

    private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
    private DevExpress.XtraEditors.PanelControl panel_Principale;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_Home;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_Stampa;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_File;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_Salva;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_Apri;
    private DevExpress.XtraBars.BarButtonItem barButtonItem3;
    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_Rettangolo;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_Linea;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_Testo;
    private DevExpress.XtraBars.BarCheckItem barCheckItem1;
    private DevExpress.XtraBars.BarCheckItem barCheckItem2;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_Seleziona;
    private DevExpress.XtraEditors.PanelControl panelControl_ProprietaMain;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraVerticalGrid.PropertyGridControl propertyGridControl1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_Proprietà;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_Immagine;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_BarCode;
    private DevExpress.XtraBars.BarCheckItem barCheckItem_QRCode;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private DevExpress.XtraEditors.LabelControl labelControl_Zoom;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_Impostazioni;
}
