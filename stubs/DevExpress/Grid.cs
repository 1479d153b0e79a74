// Stand-in for DevExpress.XtraGrid on Windows Forms: a DataGridView that shows its DataSource through the view's columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    public class GridColumn : Component
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public FixedStyle Fixed { get; set; }
        /// <summary>
        /// Visible and VisibleIndex are independent here, and only columns with Visible true are
        /// shown, ordered by VisibleIndex; in DevExpress the two are linked, and a column is
        /// visible when its VisibleIndex is zero or more.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 100;
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    /// <summary>
    /// Every option here is only stored and changes nothing in this stub, whereas in DevExpress
    /// these options switch sorting, filtering, grouping, the group panel and the row indicator.
    /// </summary>
    public class GridOptions
    {
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnResizing { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowQuickHideColumns { get; set; }
        public bool AllowSort { get; set; }
        public bool EnableMasterViewMode { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; }
        public int PopupEditFormWidth { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int riga) { RowHandle = riga; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class GridView : BaseView
    {
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridOptions OptionsCustomization { get; } = new GridOptions();
        public GridOptions OptionsDetail { get; } = new GridOptions();
        public GridOptions OptionsView { get; } = new GridOptions();
        public GridOptions OptionsEditForm { get; } = new GridOptions();
        public GridOptions OptionsSelection { get; } = new GridOptions();
        public event RowCellStyleEventHandler RowCellStyle;

        /// <summary>
        /// This property is read-only here and is simply the DataGridView's current row index; in
        /// DevExpress FocusedRowHandle can also be set to move the focus.
        /// </summary>
        public int FocusedRowHandle
        {
            get { return GridControl?.CurrentCell?.RowIndex ?? -1; }
        }

        internal void Solleva_RowCellStyle(RowCellStyleEventArgs e) { RowCellStyle?.Invoke(this, e); }
    }
}

namespace DevExpress.XtraGrid
{
    public class EmbeddedNavigator
    {
        public Padding Margin { get; set; }
    }

    public class GridControl : DataGridView, ISupportInitialize
    {
        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            EditMode = DataGridViewEditMode.EditOnEnter;
            BackgroundColor = SystemColors.Window;
            DataError += (s, e) => e.ThrowException = false;
            CurrentCellDirtyStateChanged += (s, e) => { if (CurrentCell is DataGridViewComboBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit); };
            CellFormatting += GridControl_CellFormatting;
            CurrentCellChanged += (s, e) => Invalidate();
        }

        public GridView MainView { get; set; }
        public object MenuManager { get; set; }
        public EmbeddedNavigator EmbeddedNavigator { get; } = new EmbeddedNavigator();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                // Columns come from MainView only when a DataSource is first set on an empty grid,
                // so later changes to MainView.Columns are not shown; DevExpress views follow
                // their column collection.
                if (Columns.Count == 0) Crea_Colonne();
                base.DataSource = value;
                Aggiorna_Scelte();
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        private void Crea_Colonne()
        {
            if (MainView == null) return;
            foreach (GridColumn col in MainView.Columns.Where(x => x.Visible).OrderBy(x => x.VisibleIndex))
            {
                DataGridViewColumn colonna;
                if (col.ColumnEdit is RepositoryItemGridLookUpEdit lookup)
                {
                    colonna = new DataGridViewComboBoxColumn { FlatStyle = FlatStyle.Flat };
                    lookup.DataSourceChanged += (s, e) => Aggiorna_Scelte();
                }
                else
                {
                    colonna = new DataGridViewTextBoxColumn();
                }
                colonna.Name = col.Name;
                colonna.HeaderText = col.Caption;
                colonna.DataPropertyName = col.FieldName;
                colonna.Width = col.Width;
                colonna.ReadOnly = !col.OptionsColumn.AllowEdit;
                colonna.Tag = col;
                Columns.Add(colonna);
            }
        }

        /// <summary>
        /// The lookup columns offer the ValueMember of each item of their editor's DataSource; a value
        /// already in the grid that is not in that list is kept as a choice.
        /// </summary>
        private void Aggiorna_Scelte()
        {
            foreach (DataGridViewComboBoxColumn colonna in Columns.OfType<DataGridViewComboBoxColumn>())
            {
                RepositoryItemGridLookUpEdit lookup = (RepositoryItemGridLookUpEdit)((GridColumn)colonna.Tag).ColumnEdit;
                var scelte = new List<string>();
                if (lookup.DataSource is IEnumerable elenco)
                {
                    foreach (object x in elenco)
                    {
                        scelte.Add(x?.GetType().GetProperty(lookup.ValueMember)?.GetValue(x)?.ToString());
                    }
                }
                if (base.DataSource is IEnumerable righe)
                {
                    foreach (object x in righe)
                    {
                        string v = x?.GetType().GetProperty(colonna.DataPropertyName)?.GetValue(x)?.ToString();
                        if (!string.IsNullOrEmpty(v) && !scelte.Contains(v)) scelte.Add(v);
                    }
                }
                colonna.Items.Clear();
                foreach (string s in scelte.Where(x => x != null)) colonna.Items.Add(s);
            }
            Invalidate();
        }

        private void GridControl_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (MainView == null || e.RowIndex < 0) return;
            var args = new RowCellStyleEventArgs(e.RowIndex);
            args.Appearance.BackColor = e.CellStyle.BackColor;
            MainView.Solleva_RowCellStyle(args);
            // Only the handler's BackColor is applied, and it is also used as the selection color;
            // a ForeColor or Font set in the event is ignored here, unlike in DevExpress.
            e.CellStyle.BackColor = args.Appearance.BackColor;
            e.CellStyle.SelectionBackColor = args.Appearance.BackColor;
            e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
        }
    }
}
