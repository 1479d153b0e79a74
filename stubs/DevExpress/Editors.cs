// Stand-in for DevExpress.XtraEditors on Windows Forms: only the members that Taggy's files use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ButtonPredefines { Combo, Ellipsis, Glyph }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines tipo) { Kind = tipo; }
        public ButtonPredefines Kind { get; }
    }

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object valore) { Value = valore; }
        public object Value { get; set; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool ReadOnly { get; set; }
        public bool AutoHeight { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public char PasswordChar { get; set; }
        public event MouseEventHandler MouseDown;
        public void Solleva_MouseDown(object sender, MouseEventArgs e) { MouseDown?.Invoke(sender, e); }
    }

    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        public List<object> Items { get; } = new List<object>();
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItem
    {
        private object fDataSource;
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public string NullText { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GridView PopupView { get; set; }
        /// <summary>Raised when DataSource changes, so a grid that shows this editor reloads its choices.</summary>
        public event EventHandler DataSourceChanged;
        public object DataSource
        {
            get { return fDataSource; }
            set { fDataSource = value; DataSourceChanged?.Invoke(this, EventArgs.Empty); }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles fBorderStyle = BorderStyles.Default;
        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        public new BorderStyles BorderStyle
        {
            get { return fBorderStyle; }
            set
            {
                fBorderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode fAutoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles fBorderStyle;
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return fAutoSizeMode; }
            set { fAutoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }
        public new BorderStyles BorderStyle
        {
            get { return fBorderStyle; }
            set { fBorderStyle = value; base.BorderStyle = value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.None; }
        }
        protected override void OnCreateControl()
        {
            // Appearance is read only once, when the handle is created, so later changes to it do
            // not show here, unlike the real LabelControl, which repaints with them.
            if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseTextOptions)
            {
                TextAlign = Appearance.Allineamento(TextAlign);
                // A wrapping label keeps the width it was given and grows downwards.
                if (Appearance.TextOptions.WordWrap == WordWrap.Wrap && AutoSize) { AutoSize = false; }
            }
            base.OnCreateControl();
        }
    }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        protected override void OnCreateControl()
        {
            // As in LabelControl, the appearance font is applied only at handle creation, while
            // the real button follows later changes.
            if (Appearance.Options.UseFont && Appearance.Font != null) Font = Appearance.Font;
            base.OnCreateControl();
        }
    }

    public class TextEdit : TextBox
    {
        public RepositoryItemTextEdit Properties { get; } = new RepositoryItemTextEdit();
        protected override void OnCreateControl()
        {
            if (Properties.Appearance.Options.UseFont && Properties.Appearance.Font != null) Font = Properties.Appearance.Font;
            if (Properties.PasswordChar != '\0') PasswordChar = Properties.PasswordChar;
            // Properties are copied to the text box once, at handle creation. Setting
            // Properties.ReadOnly, PasswordChar or the font afterwards has no effect here, while
            // the real TextEdit applies them at once.
            ReadOnly = Properties.ReadOnly;
            base.OnCreateControl();
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }
}
