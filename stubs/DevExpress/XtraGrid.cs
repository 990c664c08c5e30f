// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid, .Columns, .Views.Base), built on plain System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }

    /// <summary>
    /// Hosts a DataGridView that its MainView (a GridView) fills from DataSource, plus the view's group panel strip.
    /// Master-detail levels are kept but not shown.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        private object dataSource;
        private BaseView mainView;
        internal readonly GridBox Box;
        internal readonly Panel GroupPanel = new Panel { Dock = DockStyle.Top, Height = 26, BorderStyle = BorderStyle.FixedSingle };

        public GridControl()
        {
            Box = new GridBox(this) { Dock = DockStyle.Fill };
            Controls.Add(Box);
            Controls.Add(GroupPanel);
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; RefreshDataSource(); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value != null) value.GridControl = this;
                Main?.Bind();
            }
        }

        internal GridView Main { get { return mainView as GridView; } }

        public void RefreshDataSource()
        {
            Main?.Bind();
        }

        public void BeginInit() { SuspendLayout(); }
        public void EndInit() { ResumeLayout(true); Main?.Bind(); }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            Box.ContextMenuStrip = ContextMenuStrip;
        }
    }

    /// <summary>The DataGridView that shows the main view's rows in virtual mode and passes user input to the view.</summary>
    internal class GridBox : DataGridView
    {
        private readonly GridControl grid;

        internal GridBox(GridControl grid)
        {
            this.grid = grid;
            VirtualMode = true;
            ReadOnly = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            EditMode = DataGridViewEditMode.EditProgrammatically;
        }

        /// <summary>Runs the DataGridView's own handling of a click or key, then hands the focus and selection it left to the view.</summary>
        private void Input(Action action)
        {
            action();
            grid.Main?.Pull();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            GridView view = grid.Main;
            if (view != null) e.Value = view.GetDisplayValue(e.RowIndex, (GridColumn)Columns[e.ColumnIndex].Tag);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            AppearanceObject appearance = ((GridColumn)Columns[e.ColumnIndex].Tag).AppearanceCell;
            if (appearance.Options.UseBackColor) e.CellStyle.BackColor = appearance.BackColor;
            if (appearance.TextOptions.HAlignment == HorzAlignment.Near) e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            ((GridColumn)e.Column.Tag).StoreWidth(e.Column.Width);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (e.Button == MouseButtons.Left) grid.Main?.SortBy((GridColumn)Columns[e.ColumnIndex].Tag);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            GridView view = grid.Main;
            HitTestInfo hit = HitTest(e.X, e.Y);
            bool inRow = hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader);
            if (view == null || e.Button != MouseButtons.Left)
            {
                if (e.Button == MouseButtons.Right) view?.RaisePopupMenuShowing(inRow);
                base.OnMouseDown(e);
                return;
            }
            view.CloseEditor();
            bool onFocusedCell = hit.Type == DataGridViewHitTestType.Cell && hit.RowIndex == view.FocusedRowHandle
                && Columns[hit.ColumnIndex].Tag == view.FocusedColumn;
            Input(() => base.OnMouseDown(e));
            // A click on the cell that already had focus opens its editor (EditorShowMode Default and MouseDownFocused).
            if (onFocusedCell && ModifierKeys == Keys.None)
                view.ShowEditor(null);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            grid.Main?.RaiseKeyDown(e);
            if (e.Handled) return;
            if (e.KeyData == Keys.F2) grid.Main?.ShowEditor(null);
            else Input(() => base.OnKeyDown(e));
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar)) grid.Main?.ShowEditor(e.KeyChar);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            GridView view = grid.Main;
            if (view != null && view.EditorActive)
            {
                if (keyData == Keys.Enter && view.PostEditor()) Focus();
                if (keyData == Keys.Escape) { view.HideEditor(); Focus(); }
                return keyData == Keys.Enter || keyData == Keys.Escape;
            }
            if (view != null && keyData == Keys.Enter)
            {
                view.ShowEditor(null);
                return true;
            }
            bool handled = false;
            Input(() => handled = base.ProcessDialogKey(keyData));
            return handled;
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            grid.Main?.CloseEditor();
            base.OnScroll(e);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>One column of a GridView: bound to the data source property named FieldName, or unbound.</summary>
    public class GridColumn
    {
        private string caption, fieldName;
        private bool visible;
        private int visibleIndex = -1, width = 75;
        private FixedStyle fixedStyle;
        private RepositoryItem columnEdit;
        private UnboundColumnType unboundType;

        public GridColumn()
        {
            AppearanceCell.Changed += (s, e) => View?.Repaint();
        }

        internal GridView View { get; set; }
        public string Name { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public string FieldName { get { return fieldName; } set { fieldName = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public FixedStyle Fixed { get { return fixedStyle; } set { fixedStyle = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; View?.Repaint(); } }
        public UnboundColumnType UnboundType { get { return unboundType; } set { unboundType = value; View?.Repaint(); } }

        internal void StoreWidth(int value) { width = value; }
        private void Changed() { View?.RebuildColumns(); }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view) { this.view = view; }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = view;
            view.RebuildColumns();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, Never = 2 }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }
        public abstract void BeginInit();
        public abstract void EndInit();
    }

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetData)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            IsGetData = isGetData;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public bool IsGetData { get; }
        public object Value { get; set; }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; }
    }
}
