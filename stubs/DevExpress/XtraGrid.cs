// Stand-in for the DevExpress WinForms controls: the grid.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>A grid control; its main view is shown in an inner DataGridView (Controls[0]).</summary>
    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private BaseView mainView;

        public GridControl()
        {
            Controls.Add(Grid);
        }

        internal GridBox Grid { get; } = new GridBox();

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        /// <summary>The bound data: a DataTable or null.</summary>
        public object DataSource
        {
            get => dataSource;
            // Only a DataTable is bound. Any other source, such as a DataView, a list or a
            // BindingSource, leaves the view with no rows, whereas DevExpress binds any list
            // source.
            set
            {
                dataSource = value;
                (mainView as GridView)?.Bind(value as DataTable);
            }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                if (mainView == value)
                    return;
                mainView = value;
                if (value != null)
                    value.GridControl = this;
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>The inner DataGridView; tells one user gesture from the next.</summary>
    internal sealed class GridBox : DataGridView
    {
        private int depth;
        private int gesture;

        public GridBox()
        {
            Dock = DockStyle.Fill;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            RowHeadersVisible = false;
        }

        /// <summary>In a direct OnDoubleClick call, which nests OnCellDoubleClick (mouse cell).</summary>
        internal bool InDirectDoubleClick { get; private set; }

        /// <summary>True for direct calls; for window input, once per mouse or key press.</summary>
        internal bool Once(ref int done)
        {
            if (depth > 0 && done == gesture)
                return false;
            done = gesture;
            return true;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x201 || m.Msg == 0x203 || m.Msg == 0x100)
                gesture++;
            depth++;
            try { base.WndProc(ref m); } finally { depth--; }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            InDirectDoubleClick = depth == 0;
            try { base.OnDoubleClick(e); } finally { InDirectDoubleClick = false; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : ISupportInitialize
    {
        private GridControl gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => gridControl;
            set
            {
                if (gridControl == value)
                    return;
                gridControl = value;
                if (value != null)
                {
                    value.MainView = this;
                    Attach(value);
                }
            }
        }

        internal virtual void Attach(GridControl control) { }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }

        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>A table view: columns, shown (filtered) rows and a focused row.</summary>
    public class GridView : BaseView
    {
        private DataView rows;
        private string filter = "";
        private int focused = -1;
        private int updates;
        private int sync;
        private int inGrid;
        private int clickDone = -1;
        private int doubleDone = -1;
        private bool dirty;
        private bool fit;
        private bool posted;
        private GridBox grid;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event EventHandler ColumnFilterChanged;

        public event EventHandler DoubleClick;

        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        /// <summary>
        /// None of the customization, navigation, selection or view options, nor FocusLeaveOnTab,
        /// is read anywhere in this stub, whereas DevExpress acts on them.
        /// </summary>
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public GridColumnCollection Columns { get; }

        /// <summary>Number of shown rows.</summary>
        public int RowCount => rows?.Count ?? 0;

        /// <summary>Index of the focused shown row (clamped); negative when none.</summary>
        public int FocusedRowHandle
        {
            get => focused;
            // A handle here is just the index in the filtered DataView, with -1 for none;
            // DevExpress also gives group rows negative handles, and this view never has group
            // rows.
            set { SetFocused(value < 0 || RowCount == 0 ? -1 : Math.Min(value, RowCount - 1)); }
        }

        /// <summary>Row filter in DataView syntax; "" shows all rows.</summary>
        public string ActiveFilterString
        {
            get => filter;
            set
            {
                value = value ?? "";
                if (value == filter)
                    return;
                filter = value;
                ApplyFilter();
                focused = RowCount == 0 ? -1 : Math.Max(0, Math.Min(focused, RowCount - 1));
                SyncCurrent();
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Value of a field in a shown row; null when out of range.</summary>
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataRow row = rowHandle >= 0 && rowHandle < RowCount ? rows[rowHandle].Row : null;
            return row != null && fieldName != null && row.Table.Columns.Contains(fieldName) ? row[fieldName] : null;
        }

        public DataRow GetFocusedDataRow() => focused >= 0 && focused < RowCount ? rows[focused].Row : null;

        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(focused, fieldName);

        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(focused, column?.FieldName);

        /// <summary>Sizes the columns to their contents (after EndUpdate while updating).</summary>
        public void BestFitColumns()
        {
            fit = grid == null || updates > 0 || dirty;
            if (!fit)
                grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public void BeginUpdate() => updates++;

        public void EndUpdate()
        {
            if (updates == 0 || --updates > 0)
                return;
            if (dirty)
                Changed();
            else if (fit)
                BestFitColumns();
            SyncCurrent();
        }

        internal void Bind(DataTable table)
        {
            if (rows != null)
                rows.ListChanged -= OnListChanged;
            rows = table == null ? null : new DataView(table);
            updates++;
            if (rows != null)
            {
                ApplyFilter();
                rows.ListChanged += OnListChanged;
                if (Columns.Count == 0)
                    foreach (DataColumn c in table.Columns)
                        Columns.Add(new GridColumn { FieldName = c.ColumnName, Caption = c.ColumnName });
            }
            updates--;
            Changed();
            SetFocused(RowCount > 0 ? 0 : -1);
        }

        internal override void Attach(GridControl control)
        {
            grid = control.Grid;
            grid.CurrentCellChanged += (s, e) => FromGrid(() =>
            {
                if (grid.CurrentCell != null)
                    SetFocused(grid.CurrentCell.RowIndex);
            });
            grid.CellClick += (s, e) => FromGrid(() => OnCellClick(e));
            grid.CellContentClick += (s, e) => FromGrid(() => OnCellClick(e));
            grid.CellDoubleClick += (s, e) => FromGrid(() =>
            {
                if (!grid.InDirectDoubleClick)
                    OnDoubleClick(e.RowIndex);
            });
            grid.DoubleClick += (s, e) => FromGrid(() =>
            {
                Point p = grid.PointToClient(Control.MousePosition);
                OnDoubleClick(grid.InDirectDoubleClick ? -1 : grid.HitTest(p.X, p.Y).RowIndex);
            });
            if (control.DataSource != null)
                Bind(control.DataSource as DataTable);
            else
                Changed();
        }

        /// <summary>Rebuilds the grid's columns and rows, or defers it.</summary>
        internal void Changed()
        {
            if (grid == null || updates > 0 || Later())
            {
                dirty = true;
                return;
            }
            dirty = false;
            sync++;
            try
            {
                var widths = grid.Columns.Cast<DataGridViewColumn>().ToDictionary(c => c.Tag, c => c.Width);
                grid.Rows.Clear();
                grid.Columns.Clear();
                // Hidden columns are left out of the inner grid, so Values and the inner column
                // indexes cover only visible columns. AppearanceHeader's font is never applied,
                // unlike in DevExpress.
                foreach (GridColumn c in Columns.Where(c => c.Visible))
                {
                    DataGridViewColumn col = c.ColumnEdit is RepositoryItemHyperLinkEdit
                        ? new DataGridViewLinkColumn()
                        : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    col.Name = c.FieldName;
                    col.HeaderText = c.Caption;
                    col.ToolTipText = c.ToolTip ?? "";
                    col.Tag = c;
                    // Header clicks never sort here, whereas DevExpress columns sort on a header
                    // click by default.
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    col.ReadOnly = !(OptionsBehavior.Editable && c.OptionsColumn.AllowEdit);
                    if (widths.TryGetValue(c, out int w))
                        col.Width = w;
                    grid.Columns.Add(col);
                }
                if (rows != null && grid.Columns.Count > 0)
                    foreach (DataRowView r in rows)
                        grid.Rows.Add(Values(r.Row));
            }
            finally { sync--; }
            if (fit)
                BestFitColumns();
            SyncCurrent();
        }

        private object[] Values(DataRow row) => grid.Columns.Cast<DataGridViewColumn>()
            .Select(c => ((GridColumn)c.Tag).FieldName)
            .Select(f => f != null && row.Table.Columns.Contains(f) ? row[f] : null).ToArray();

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (focused >= RowCount)
                focused = RowCount - 1;
            if (grid != null && !dirty && updates == 0 && e.ListChangedType == ListChangedType.ItemChanged
                && e.NewIndex >= 0 && e.NewIndex < grid.Rows.Count)
                grid.Rows[e.NewIndex].SetValues(Values(rows[e.NewIndex].Row));
            else
                Changed();
        }

        private void ApplyFilter()
        {
            if (rows == null)
                return;
            // The filter uses DataView RowFilter syntax, not the DevExpress criteria language, and
            // an expression the DataView rejects quietly shows every row instead.
            try { rows.RowFilter = filter; }
            catch (InvalidExpressionException) { rows.RowFilter = ""; }
        }

        private void SetFocused(int handle)
        {
            int prev = focused;
            focused = handle;
            SyncCurrent();
            if (prev != handle)
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        private void SyncCurrent()
        {
            if (grid == null || updates > 0 || (grid.CurrentCell?.RowIndex ?? -1) == focused || Later())
                return;
            sync++;
            try
            {
                if (focused >= 0 && focused < grid.Rows.Count && grid.Columns.Count > 0)
                    grid.CurrentCell = grid.Rows[focused].Cells[0];
                else
                {
                    grid.CurrentCell = null;
                    grid.ClearSelection();
                }
            }
            catch (InvalidOperationException) { }
            finally { sync--; }
        }

        /// <summary>Posts the refresh while the grid raises an event (Mono fails on row changes then).</summary>
        private bool Later()
        {
            if (inGrid == 0 || !grid.IsHandleCreated)
                return false;
            if (!posted)
            {
                posted = true;
                grid.BeginInvoke(new Action(() =>
                {
                    posted = false;
                    int nested = inGrid;
                    inGrid = 0;
                    try
                    {
                        if (dirty)
                            Changed();
                        SyncCurrent();
                    }
                    finally { inGrid = nested; }
                }));
            }
            return true;
        }

        private void FromGrid(Action action)
        {
            if (sync > 0)
                return;
            inGrid++;
            try { action(); } finally { inGrid--; }
        }

        private void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            SetFocused(e.RowIndex);
            GridColumn c = grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (c?.ColumnEdit is RepositoryItemHyperLinkEdit link && OptionsBehavior.Editable
                && c.OptionsColumn.AllowEdit && grid.Once(ref clickDone))
                link.RaiseClick();
        }

        private void OnDoubleClick(int row)
        {
            if (row >= 0)
                SetFocused(row);
            if (grid.Once(ref doubleDone))
                DoubleClick?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Behaviour options; Editable lets columns with AllowEdit be edited.</summary>
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
    }

    /// <summary>Customization options (designer settings).</summary>
    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    /// <summary>Navigation options (designer settings).</summary>
    public class GridOptionsNavigation
    {
        public bool EnterMoveNextColumn { get; set; }
        public bool UseTabKey { get; set; } = true;
    }

    /// <summary>Selection options (designer settings).</summary>
    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    /// <summary>Display options (designer settings).</summary>
    public class GridOptionsView
    {
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column of a grid view, bound to a field.</summary>
    public class GridColumn
    {
        private string caption;
        private bool visible = true;
        private RepositoryItem columnEdit;

        internal GridView View { get; set; }

        public string FieldName { get; set; }

        /// <summary>Header text; the field name when unset.</summary>
        public string Caption
        {
            get => caption ?? FieldName;
            set { caption = value; View?.Changed(); }
        }

        public bool Visible
        {
            get => visible;
            set { visible = value; View?.Changed(); }
        }

        /// <summary>Header tooltip (applied on the next rebuild).</summary>
        public string ToolTip { get; set; }

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        /// <summary>In-place editor; a RepositoryItemHyperLinkEdit makes a link column.</summary>
        public RepositoryItem ColumnEdit
        {
            get => columnEdit;
            set { columnEdit = value; View?.Changed(); }
        }
    }

    /// <summary>The columns of a grid view.</summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = view;
            base.InsertItem(index, item);
            view.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            view.Changed();
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    /// <summary>Appearance settings (header font).</summary>
    public class AppearanceObject
    {
        public Font Font { get; set; } = Control.DefaultFont;
    }
}
