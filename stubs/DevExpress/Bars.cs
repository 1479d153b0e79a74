// Stand-in for DevExpress.XtraBars and its Ribbon on Windows Forms: only the members that Taggy's files use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum CheckBoxVisibility { None, BeforeText, AfterText }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        /// <summary>
        /// These appearances are only stored, and nothing in this stub reads them, whereas the real
        /// controller applies them to the ribbons that use it.
        /// </summary>
        public AppearancesRibbon AppearancesRibbon { get; } = new AppearancesRibbon();
        public BarProperties PropertiesBar { get; } = new BarProperties();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarProperties
    {
        public bool AllowLinkLighting { get; set; }
    }

    public class AppearancesRibbon
    {
        public AppearanceObject Editor { get; } = new AppearanceObject();
        public AppearanceObject FormCaption { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
        public AppearanceObject ItemDescription { get; } = new AppearanceObject();
        public AppearanceObject ItemDisabled { get; } = new AppearanceObject();
        public AppearanceObject ItemHovered { get; } = new AppearanceObject();
        public AppearanceObject ItemPressed { get; } = new AppearanceObject();
        public AppearanceObject PageCategory { get; } = new AppearanceObject();
        public AppearanceObject PageGroupCaption { get; } = new AppearanceObject();
        public AppearanceObject PageHeader { get; } = new AppearanceObject();
        public AppearanceObject PageHeaderHovered { get; } = new AppearanceObject();
        public AppearanceObject PageHeaderSelected { get; } = new AppearanceObject();
    }

    public class ImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public Padding ImagePadding { get; set; }
    }

    public class ItemAppearance
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int LargeWidth { get; set; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public ItemAppearance ItemAppearance { get; } = new ItemAppearance();
        /// <summary>The ribbon whose Items hold this item; check items find their group there.</summary>
        public RibbonControl Ribbon { get; set; }
        public event ItemClickEventHandler ItemClick;

        /// <summary>What a click on the item's button does.</summary>
        public virtual void PerformClick() { ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }
    }

    public class BarButtonItem : BarItem { }

    public class BarCheckItem : BarItem
    {
        private bool fChecked;
        public int GroupIndex { get; set; }
        public bool BindableChecked { get { return Checked; } set { Checked = value; } }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public event ItemClickEventHandler CheckedChanged;

        public bool Checked
        {
            get { return fChecked; }
            set
            {
                if (fChecked == value) return;
                // Items that share a GroupIndex above 0 are one group: checking one unchecks the checked one first.
                if (value && GroupIndex > 0 && Ribbon != null)
                {
                    foreach (BarCheckItem altro in Ribbon.Items.OfType<BarCheckItem>().Where(x => x != this && x.GroupIndex == GroupIndex && x.Checked))
                    {
                        altro.Checked = false;
                    }
                }
                fChecked = value;
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this));
            }
        }

        public override void PerformClick()
        {
            // An item of a group stays pressed when clicked again; only another item of the group unpresses it.
            Checked = GroupIndex > 0 || !Checked;
            base.PerformClick();
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonVisibility { Auto, Visible, Hidden }

    public class RibbonPageGroup : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
    }

    public class RibbonPage : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
    }

    public class ElencoElementi<T> : List<T>
    {
        private readonly Action<T> aggiunto;
        public ElencoElementi(Action<T> aggiunto) { this.aggiunto = aggiunto; }
        /// <summary>
        /// Only AddRange runs the callback. Add, Insert and the other inherited List methods do
        /// not, so an item put in Items with Add gets no Ribbon, and its GroupIndex then unchecks
        /// nothing. In the real ribbon, the group works however the item was added.
        /// </summary>
        public new void AddRange(IEnumerable<T> elementi) { foreach (T x in elementi) { Add(x); aggiunto(x); } }
    }

    /// <summary>
    /// The ribbon: its pages as tabs, each group as a box of buttons, one per item link.
    /// </summary>
    public class RibbonControl : TabControl, ISupportInitialize
    {
        private readonly Dictionary<RibbonPage, TabPage> schede = new Dictionary<RibbonPage, TabPage>();

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Items = new ElencoElementi<BarItem>(x => x.Ribbon = this);
            Pages = new ElencoElementi<RibbonPage>(x => { });
        }

        public ElencoElementi<BarItem> Items { get; }
        public ElencoElementi<RibbonPage> Pages { get; }
        public BarItem ExpandCollapseItem { get; } = new BarButtonItem();
        public BarItem SearchEditItem { get; } = new BarButtonItem();
        public BarAndDockingController Controller { get; set; }
        public ImageOptions EmptyAreaImageOptions { get; } = new ImageOptions();
        public int MaxItemId { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        /// <summary>
        /// These three are only stored here, while the real ribbon shows or hides its application
        /// button, display options button and quick access toolbar by them.
        /// </summary>
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public RibbonStatusBar StatusBar { get; set; }

        public RibbonPage SelectedPage
        {
            get { return schede.FirstOrDefault(x => x.Value == SelectedTab).Key; }
            // A page gets its tab only in EndInit. Before that, or for a page added afterwards,
            // setting SelectedPage does nothing and the getter gives null; the real ribbon selects
            // the page.
            set { if (value != null && schede.ContainsKey(value)) SelectedTab = schede[value]; }
        }

        public void BeginInit() { }

        /// <summary>Builds the tabs once every page, group and item has been set.</summary>
        public void EndInit()
        {
            // Tabs are built from Pages only here, so pages, groups or item links added after
            // EndInit get no tab or button, while the real RibbonControl shows them as they are
            // added.
            foreach (RibbonPage pagina in Pages)
            {
                TabPage scheda = new TabPage(pagina.Text) { Name = pagina.Name };
                FlowLayoutPanel gruppi = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                foreach (RibbonPageGroup gruppo in pagina.Groups)
                {
                    GroupBox riquadro = new GroupBox { Text = gruppo.Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    FlowLayoutPanel pulsanti = new FlowLayoutPanel { Location = new Point(4, 18), AutoSize = true, WrapContents = false };
                    foreach (BarItem item in gruppo.ItemLinks)
                    {
                        pulsanti.Controls.Add(Crea_Pulsante(item));
                    }
                    riquadro.Controls.Add(pulsanti);
                    gruppi.Controls.Add(riquadro);
                }
                scheda.Controls.Add(gruppi);
                TabPages.Add(scheda);
                schede[pagina] = scheda;
            }
        }

        private Control Crea_Pulsante(BarItem item)
        {
            ButtonBase pulsante;
            if (item is BarCheckItem check)
            {
                CheckBox casella = new CheckBox { Appearance = System.Windows.Forms.Appearance.Button, AutoCheck = false, Checked = check.Checked };
                check.CheckedChanged += (s, e) => casella.Checked = check.Checked;
                pulsante = casella;
            }
            else
            {
                pulsante = new Button();
            }
            pulsante.Text = item.Caption;
            pulsante.Name = item.Name;
            pulsante.Image = item.ImageOptions.LargeImage ?? item.ImageOptions.Image;
            pulsante.TextImageRelation = TextImageRelation.ImageAboveText;
            pulsante.Size = new Size(Math.Max(item.LargeWidth, 80), Math.Max(Height - 85, 40));
            if (item.ItemAppearance.Normal.Options.UseFont) pulsante.Font = item.ItemAppearance.Normal.Font;
            pulsante.Click += (s, e) => item.PerformClick();
            return pulsante;
        }
    }

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonControl Ribbon { get; set; }
    }

    public class RibbonForm : Form
    {
        private RibbonControl fRibbon;
        private RibbonVisibility fRibbonVisibility;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonControl Ribbon
        {
            get { return fRibbon; }
            set { fRibbon = value; Applica_Visibilita(); }
        }
        /// <summary>Hidden shows no ribbon.</summary>
        public RibbonVisibility RibbonVisibility
        {
            get { return fRibbonVisibility; }
            set { fRibbonVisibility = value; Applica_Visibilita(); }
        }
        private void Applica_Visibilita()
        {
            if (fRibbon != null) fRibbon.Visible = fRibbonVisibility != RibbonVisibility.Hidden;
        }
    }
}
