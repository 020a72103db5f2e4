// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid: GridControl, GridView, GridColumn), built on
// System.Windows.Forms: a DataGridView bound to the DataSource with the view caption in a label above it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class NavigatorButton { public bool Visible { get; set; } = true; }

    public class NavigatorButtons
    {
        public NavigatorButton Append { get; } = new NavigatorButton();
        public NavigatorButton Remove { get; } = new NavigatorButton();
        public NavigatorButton Edit { get; } = new NavigatorButton();
        public NavigatorButton EndEdit { get; } = new NavigatorButton();
        public NavigatorButton CancelEdit { get; } = new NavigatorButton();
    }

    public class ControlNavigator { public NavigatorButtons Buttons { get; } = new NavigatorButtons(); }

    public class ViewRepositoryCollection : NotifyingList<BaseView> { }

    /// <summary>Shows its DataSource in its MainView (a DataGridView under a caption label).</summary>
    public class GridControl : Control, ISupportInitialize
    {
        internal readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true,
            AutoGenerateColumns = true, SelectionMode = DataGridViewSelectionMode.CellSelect
        };
        internal readonly Label caption = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleCenter, BackColor = SystemColors.ControlLight };
        object dataSource;
        BaseView mainView;

        public GridControl()
        {
            caption.Font = new Font(caption.Font, FontStyle.Bold);
            grid.MouseDown += (s, e) => { if (!grid.Focused) grid.Focus(); };
            Controls.Add(grid);
            Controls.Add(caption);
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; grid.DataSource = value; (mainView as GridView)?.OnDataSourceChanged(); }
        }

        public BaseView MainView { get { return mainView; } set { mainView = value; if (value != null) value.GridControl = this; } }
        /// <summary>
        /// Stored only, with no effect on the grid.
        /// </summary>
        public object MenuManager { get; set; }
        /// <summary>
        /// Stored only: no navigator is shown here, whereas DevExpress shows one at the bottom of
        /// the grid when this is true.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        /// <summary>Shows the current content of the DataSource again.</summary>
        public void RefreshDataSource()
        {
            // The refresh works only once the control has a BindingContext, normally after it is
            // placed on a form; until then only the repaint runs.
            if (dataSource != null && BindingContext != null && BindingContext[dataSource] is CurrencyManager cm) cm.Refresh();
            grid.Invalidate();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { (mainView as GridView)?.ApplyOptions(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A grid column (one DataGridView column).</summary>
    public class GridColumn
    {
        internal readonly DataGridViewColumn column;
        internal GridColumn(DataGridViewColumn column) { this.column = column; }
        /// <summary>
        /// Read-only here, and filled from the DataPropertyName of the generated column; DevExpress
        /// lets the caller set it.
        /// </summary>
        public string FieldName { get { return column.DataPropertyName; } }
        public string Name { get { return column.Name; } set { column.Name = value; } }
        public string Caption { get { return column.HeaderText; } set { column.HeaderText = value; } }
        public bool Visible { get { return column.Visible; } set { column.Visible = value; } }
    }

    /// <summary>The columns of a GridView; [fieldName] finds one by its field.</summary>
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        readonly GridView view;
        internal GridColumnCollection(GridView view) { this.view = view; }
        DataGridView Grid { get { return view.GridControl?.grid; } }
        public int Count { get { return Grid?.Columns.Count ?? 0; } }
        /// <summary>
        /// Each call wraps the column in a new GridColumn, so two lookups of one column give
        /// different objects, whereas DevExpress returns the same GridColumn each time.
        /// </summary>
        public GridColumn this[int index] { get { return new GridColumn(Grid.Columns[index]); } }

        public GridColumn this[string fieldName]
        {
            get
            {
                if (Grid == null) return null;
                foreach (DataGridViewColumn c in Grid.Columns) if (c.DataPropertyName == fieldName) return new GridColumn(c);
                // When no column's DataPropertyName matches, the column name is tried next, so a
                // name can stand in for a field.
                foreach (DataGridViewColumn c in Grid.Columns) if (c.Name == fieldName) return new GridColumn(c);
                return null;
            }
        }

        public void Clear() { Grid?.Columns.Clear(); }
        public IEnumerator<GridColumn> GetEnumerator() { foreach (DataGridViewColumn c in Grid?.Columns ?? (IEnumerable)new DataGridViewColumn[0]) yield return new GridColumn(c); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public class BaseView : Component, ISupportInitialize
    {
        GridControl gridControl;
        public string Name { get; set; }
        public GridControl GridControl { get { return gridControl; } set { if (gridControl == value) return; gridControl = value; OnGridControlChanged(); } }
        internal virtual void OnGridControlChanged() { }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        readonly GridView view;
        bool editable = true;
        internal GridOptionsBehavior(GridView view) { this.view = view; }
        /// <summary>Whether the user may edit cells; the grid follows each change.</summary>
        public bool Editable { get { return editable; } set { editable = value; view.ApplyOptions(); } }
    }

    public class GridOptionsView
    {
        readonly GridView view;
        bool showViewCaption, columnAutoWidth = true;
        internal GridOptionsView(GridView view) { this.view = view; }
        public bool ShowViewCaption { get { return showViewCaption; } set { showViewCaption = value; view.ApplyOptions(); } }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { columnAutoWidth = value; view.ApplyOptions(); } }
        /// <summary>
        /// EnableAppearanceOddRow, ShowAutoFilterRow and WaitAnimationOptions are only stored; no
        /// odd-row colouring or filter row appears, as they would in DevExpress.
        /// </summary>
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public WaitAnimationOptions WaitAnimationOptions { get; set; }
    }

    /// <summary>The table view of a GridControl: columns, caption, editing and RowUpdated after an edited row is committed.</summary>
    public class GridView : BaseView
    {
        string viewCaption = "";
        int editedRow = -1;

        public GridView()
        {
            OptionsBehavior = new GridOptionsBehavior(this);
            OptionsView = new GridOptionsView(this);
            Columns = new GridColumnCollection(this);
        }

        public GridOptionsBehavior OptionsBehavior { get; }
        public GridOptionsView OptionsView { get; }
        public GridColumnCollection Columns { get; }
        public event RowObjectEventHandler RowUpdated;

        public string ViewCaption
        {
            get { return viewCaption; }
            set { viewCaption = value ?? ""; if (GridControl != null) GridControl.caption.Text = viewCaption; }
        }

        /// <summary>Makes a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            DataGridView grid = GridControl?.grid;
            if (grid == null) return;
            object source = grid.DataSource;
            grid.DataSource = null;
            grid.Columns.Clear();
            grid.AutoGenerateColumns = true;
            grid.DataSource = source;
            OnDataSourceChanged();
        }

        internal void OnDataSourceChanged()
        {
            editedRow = -1;
            ApplyOptions();
            if (!OptionsView.ColumnAutoWidth && GridControl.grid.Columns.Count > 0)
                GridControl.grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        internal void ApplyOptions()
        {
            if (GridControl == null) return;
            DataGridView grid = GridControl.grid;
            // Editable is the only option that unlocks the grid, which starts read-only; when it
            // is false, cells can still be edited from code but not by the user.
            grid.ReadOnly = !OptionsBehavior.Editable;
            grid.EditMode = OptionsBehavior.Editable ? DataGridViewEditMode.EditOnKeystrokeOrF2 : DataGridViewEditMode.EditProgrammatically;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            GridControl.caption.Visible = OptionsView.ShowViewCaption;
            GridControl.caption.Text = viewCaption;
        }

        internal override void OnGridControlChanged()
        {
            DataGridView grid = GridControl?.grid;
            if (grid == null) return;
            grid.CellValueChanged += (s, e) => { if (e.RowIndex >= 0) editedRow = e.RowIndex; };
            // Mono raises no RowValidated; RowLeave comes first on both, after the edited cell is ended.
            grid.RowLeave += (s, e) => { if (e.RowIndex == editedRow) CommitRow(); };
            grid.RowValidated += (s, e) => { if (e.RowIndex == editedRow) CommitRow(); };
            // Leaving the grid ends the open cell edit first, so the value typed is in the row
            // before it is committed.
            grid.Leave += (s, e) => { if (editedRow >= 0) { grid.EndEdit(); CommitRow(); } };
            ApplyOptions();
        }

        // Posts the edited row to its data source and raises RowUpdated.
        void CommitRow()
        {
            DataGridView grid = GridControl.grid;
            int row = editedRow;
            editedRow = -1;
            if (row < 0 || row >= grid.Rows.Count) return;
            object item = grid.Rows[row].DataBoundItem;
            (item as IEditableObject)?.EndEdit();
            // RowHandle here is the DataGridView row index.
            RowUpdated?.Invoke(this, new RowObjectEventArgs(row, item));
        }

        public override void EndInit() { ApplyOptions(); }
    }
}
