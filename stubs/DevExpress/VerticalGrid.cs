// Stand-in for DevExpress.XtraVerticalGrid on Windows Forms: a property grid of explicit rows.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertySort { NoSort, Alphabetical, Categorized }

    public class OptionsBehavior
    {
        public bool AllowCollapseRows { get; set; }
        public bool AllowSort { get; set; }
        public PropertySort PropertySort { get; set; }
        public bool ResizeHeaderPanel { get; set; }
        public bool ResizeRowHeaders { get; set; }
        public bool ResizeRowValues { get; set; }
    }

    public class OptionsCollectionEditor
    {
        public bool AllowMultiSelect { get; set; }
        public bool AllowSearch { get; set; }
    }

    public class OptionsFind
    {
        public bool ShowFindButton { get; set; }
    }

    public class OptionsView
    {
        public DefaultBoolean AllowReadOnlyRowAppearance { get; set; }
    }

    public class RigheCollection : Collection<EditorRow>
    {
        public event EventHandler Cambiate;
        protected override void InsertItem(int index, EditorRow item) { base.InsertItem(index, item); Cambiate?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Cambiate?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>
    /// One row per EditorRow: its caption and the value of the SelectedObject's property named by FieldName.
    /// An edit raises ValidatingEditor, writes the converted value to the object and raises CellValueChanged.
    /// </summary>
    public class PropertyGridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView griglia;
        private object fSelectedObject;

        public PropertyGridControl()
        {
            griglia = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                ColumnHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                EditMode = DataGridViewEditMode.EditOnEnter,
                BackgroundColor = SystemColors.Window,
            };
            griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Caption", ReadOnly = true, FillWeight = 45 });
            griglia.Columns.Add(new DataGridViewTextBoxColumn { Name = "Valore", FillWeight = 55 });
            griglia.CellValidating += Griglia_CellValidating;
            griglia.CellValueChanged += Griglia_CellValueChanged;
            griglia.CellMouseDown += Griglia_CellMouseDown;
            griglia.CurrentCellDirtyStateChanged += (s, e) => { if (griglia.CurrentCell is DataGridViewComboBoxCell) griglia.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            griglia.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(griglia);
            Rows.Cambiate += (s, e) => Ricostruisci();
        }

        public RigheCollection Rows { get; } = new RigheCollection();
        /// <summary>
        /// This flag is only stored: rows come solely from Rows, whereas DevExpress creates rows
        /// for the selected object's properties when AutoGenerateRows is on.
        /// </summary>
        public bool AutoGenerateRows { get; set; }
        public object MenuManager { get; set; }
        /// <summary>
        /// The behaviour, find and view options are only stored, so sorting, categories and the
        /// find button never appear in this stub.
        /// </summary>
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsCollectionEditor OptionsCollectionEditor { get; } = new OptionsCollectionEditor();
        public OptionsFind OptionsFind { get; } = new OptionsFind();
        public OptionsView OptionsView { get; } = new OptionsView();

        public event CellValueChangedEventHandler CellValueChanged;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public object SelectedObject
        {
            get { return fSelectedObject; }
            set { fSelectedObject = value; Ricostruisci(); }
        }

        public EditorRow FocusedRow
        {
            get
            {
                int i = griglia.CurrentCell?.RowIndex ?? -1;
                return i >= 0 && i < Rows.Count ? Rows[i] : null;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        public override void Refresh()
        {
            Ricostruisci();
            base.Refresh();
        }

        private bool caricamento;

        private void Ricostruisci()
        {
            caricamento = true;
            try
            {
                griglia.Rows.Clear();
                foreach (EditorRow riga in Rows)
                {
                    riga.Griglia = this;
                    int i = griglia.Rows.Add(riga.Properties.Caption, null);
                    DataGridViewRow r = griglia.Rows[i];
                    // Only the listed items, plus the current value, can be picked here, whereas
                    // DevExpress's ComboBox editor lets free text be typed by default.
                    if (riga.Properties.RowEdit is RepositoryItemComboBox combo)
                    {
                        DataGridViewComboBoxCell cella = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                        foreach (object x in combo.Items) cella.Items.Add(x?.ToString());
                        object attuale = Leggi(riga)?.ToString();
                        if (attuale != null && !cella.Items.Contains(attuale)) cella.Items.Add(attuale);
                        r.Cells[1] = cella;
                    }
                    r.Cells[1].Value = Leggi(riga) is object v ? TypeDescriptor.GetConverter(v.GetType()).ConvertToString(v) : null;
                    r.Cells[1].ReadOnly = !riga.Properties.AllowEdit || (riga.Properties.RowEdit?.ReadOnly ?? false);
                }
            }
            finally
            {
                caricamento = false;
            }
        }

        private PropertyInfo Proprieta(EditorRow riga)
        {
            // A dotted FieldName naming a nested property finds nothing here, so its row stays
            // empty, whereas DevExpress follows such paths.
            return fSelectedObject?.GetType().GetProperty(riga.Properties.FieldName ?? "");
        }

        internal object Leggi(EditorRow riga)
        {
            return Proprieta(riga)?.GetValue(fSelectedObject);
        }

        /// <summary>Writes a value, converted to the property's type, and raises CellValueChanged.</summary>
        internal void Scrivi(EditorRow riga, object valore)
        {
            PropertyInfo p = Proprieta(riga);
            if (p == null || !p.CanWrite) return;
            object convertito = valore;
            if (valore is string testo && p.PropertyType != typeof(string))
            {
                Type tipo = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                convertito = string.IsNullOrWhiteSpace(testo) ? null : TypeDescriptor.GetConverter(tipo).ConvertFromString(testo);
            }
            p.SetValue(fSelectedObject, convertito);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(riga, convertito));
        }

        private void Griglia_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            griglia.Rows[e.RowIndex].Cells[1].ErrorText = null;
            if (caricamento || e.ColumnIndex != 1 || !griglia.IsCurrentCellInEditMode) return;
            var args = new BaseContainerValidateEditorEventArgs(e.FormattedValue);
            ValidatingEditor?.Invoke(this, args);
            if (!args.Valid)
            {
                // The editor stays open with the error shown.
                e.Cancel = true;
                griglia.Rows[e.RowIndex].Cells[1].ErrorText = args.ErrorText;
                return;
            }
        }

        private void Griglia_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (caricamento || e.RowIndex < 0 || e.ColumnIndex != 1) return;
            try
            {
                Scrivi(Rows[e.RowIndex], griglia.Rows[e.RowIndex].Cells[1].Value?.ToString() ?? "");
            }
            catch (Exception ex)
            {
                griglia.Rows[e.RowIndex].Cells[1].ErrorText = ex.Message;
            }
        }

        private void Griglia_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != 1) return;
            if (Rows[e.RowIndex].Properties.RowEdit is RepositoryItemTextEdit te && !(te is RepositoryItemComboBox))
            {
                te.Solleva_MouseDown(griglia, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            }
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        internal EditorRow Riga;
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool AllowEdit { get; set; } = true;
        public RepositoryItem RowEdit { get; set; }
        /// <summary>The row's value: setting it writes it to the grid's selected object.</summary>
        public object Value
        {
            get { return Riga.Griglia?.Leggi(Riga); }
            // The shown cell keeps its old text until the rows are rebuilt by SelectedObject,
            // Refresh or a change to Rows, whereas DevExpress shows the new value at once.
            set { Riga.Griglia?.Scrivi(Riga, value); }
        }
    }

    public class EditorRow
    {
        public EditorRow() { Properties = new RowProperties { Riga = this }; }
        public RowProperties Properties { get; }
        internal PropertyGridControl Griglia { get; set; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(EditorRow riga, object valore) { Row = riga; Value = valore; }
        public EditorRow Row { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
