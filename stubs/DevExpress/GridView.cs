// Stand-in for the DevExpress WinForms controls (DevExpress.XtraGrid.Views.Grid), built on plain System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect }

    public enum DetailExpandButtonMode { Default, AlwaysEnabled }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridHitInfo hitInfo) { HitInfo = hitInfo; }
        public GridHitInfo HitInfo { get; }
        public bool Allow { get; set; } = true;
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem, object cellValue)
        {
            RowHandle = rowHandle;
            Column = column;
            RepositoryItem = repositoryItem;
            CellValue = cellValue;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public abstract class GridOptions
    {
        internal Action Changed;
        protected void Set<T>(ref T field, T value) { field = value; Changed?.Invoke(); }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public DefaultBoolean AllowAddRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowDeleteRows { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowFixedGroups { get; set; } = DefaultBoolean.Default;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public EditorShowMode EditorShowMode { get; set; }
    }

    public class GridOptionsCustomization : GridOptions
    {
        private bool allowColumnMoving = true, allowColumnResizing = true;
        public bool AllowColumnMoving { get { return allowColumnMoving; } set { Set(ref allowColumnMoving, value); } }
        public bool AllowColumnResizing { get { return allowColumnResizing; } set { Set(ref allowColumnResizing, value); } }
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool AllowZoomDetail { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowSplitItem { get; set; } = true;
    }

    public class GridOptionsSelection : GridOptions
    {
        private bool multiSelect;
        private GridMultiSelectMode multiSelectMode;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get { return multiSelect; } set { Set(ref multiSelect, value); } }
        public GridMultiSelectMode MultiSelectMode { get { return multiSelectMode; } set { Set(ref multiSelectMode, value); } }
    }

    public class GridOptionsView : GridOptions
    {
        private bool showGroupPanel = true, showIndicator = true;
        public bool ShowGroupPanel { get { return showGroupPanel; } set { Set(ref showGroupPanel, value); } }
        public bool ShowIndicator { get { return showIndicator; } set { Set(ref showIndicator, value); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    /// <summary>
    /// Shows the rows of the grid's DataSource in its columns. A row handle is a row's position in the view (after
    /// ActiveFilterString and the sort picked by a header click); the data source row index is its position in the list.
    /// Cells are edited in place through the column's repository item, or the one CustomRowCellEdit picks; the value is
    /// checked by ValidatingEditor and then written to the bound property, or handed to CustomUnboundColumnData.
    /// </summary>
    public class GridView : BaseView
    {
        private static readonly Regex FilterAtom = new Regex(
            @"^\s*(?:\[(?<f>[^\]]+)\]\s*(?<op>=|==|<>|!=)\s*(?<v>'(?:[^']|'')*'|[-\w.]+)|(?<fn>Contains|StartsWith|EndsWith)\(\s*\[(?<f>[^\]]+)\]\s*,\s*(?<v>'(?:[^']|'')*')\s*\))\s*$",
            RegexOptions.IgnoreCase);

        private readonly SortedSet<int> selection = new SortedSet<int>();
        private readonly RepositoryItemTextEdit defaultEdit = new RepositoryItemTextEdit();
        private readonly ToolTip errorTip = new ToolTip();
        private IList list;
        private PropertyDescriptorCollection properties;
        private List<int> rows = new List<int>();
        private int focusedRow = GridControl.InvalidRowHandle, initCount, indicatorWidth = -1;
        private GridColumn focusedColumn, sortColumn;
        private bool sortDescending, building;
        private string activeFilter;
        private List<List<Match>> filter;
        private Control editor;
        private RepositoryItem editorItem;
        private int editRow;
        private GridColumn editColumn;
        private object editValue;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsCustomization.Changed = OptionsSelection.Changed = OptionsView.Changed = ApplyOptions;
        }

        public event KeyEventHandler KeyDown;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public GridColumnCollection Columns { get; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public int IndicatorWidth { get { return indicatorWidth; } set { indicatorWidth = value; ApplyOptions(); } }

        /// <summary>
        /// Understands comparisons of a field with a literal ([Field] = 'x', &lt;&gt;) and Contains/StartsWith/EndsWith,
        /// joined by And/Or; a string it cannot read filters nothing out.
        /// </summary>
        public string ActiveFilterString
        {
            get { return activeFilter; }
            set { activeFilter = value; filter = ParseFilter(value); RefreshRows(); }
        }

        public int FocusedRowHandle
        {
            get { return focusedRow; }
            set
            {
                if (value == focusedRow || value < 0 || value >= rows.Count) return;
                CloseEditor();
                focusedRow = value;
                selection.Clear();
                selection.Add(value);
                Push();
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(value));
            }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (value == focusedColumn || value != null && !Columns.Contains(value)) return;
                CloseEditor();
                focusedColumn = value;
                Push();
            }
        }

        public object FocusedValue { get { return GetRowCellValue(focusedRow, focusedColumn); } }
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public int TopRowIndex { get { return Math.Max(0, Box?.FirstDisplayedScrollingRowIndex ?? 0); } }

        public object GetFocusedValue() { return FocusedValue; }

        public int[] GetSelectedRows()
        {
            if (OptionsSelection.MultiSelect) return selection.ToArray();
            return focusedRow >= 0 ? new[] { focusedRow } : new int[0];
        }

        public void SelectRow(int rowHandle)
        {
            if (!OptionsSelection.MultiSelect || rowHandle < 0 || rowHandle >= rows.Count) return;
            selection.Add(rowHandle);
            Push();
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null || rowHandle < 0 || rowHandle >= rows.Count ? null : GetListValue(rows[rowHandle], column);
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : GridControl.InvalidRowHandle;
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            int handle = rows.IndexOf(dataSourceIndex);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        public int GetVisibleRowHandle(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < rows.Count ? visibleIndex : GridControl.InvalidRowHandle;
        }

        public void RefreshRowCell(int rowHandle, GridColumn column)
        {
            GridBox box = Box;
            int index = DisplayIndex(column);
            if (box != null && index >= 0 && rowHandle >= 0 && rowHandle < box.RowCount) box.InvalidateCell(index, rowHandle);
        }

        public override void BeginInit() { initCount++; }

        public override void EndInit()
        {
            initCount = Math.Max(0, initCount - 1);
            if (initCount == 0 && Box != null) Bind();
        }

        internal GridBox Box { get { return GridControl != null && GridControl.MainView == this ? GridControl.Box : null; } }
        internal bool EditorActive { get { return editor != null; } }

        /// <summary>Reads the list and its item properties from the grid's DataSource and shows its rows.</summary>
        internal void Bind()
        {
            if (list is IBindingList old) old.ListChanged -= OnListChanged;
            object source = GridControl?.DataSource;
            list = source == null ? null : ListBindingHelper.GetList(source) as IList;
            if (list is IBindingList bindingList) bindingList.ListChanged += OnListChanged;
            properties = source == null ? null : ListBindingHelper.GetListItemProperties(source);
            if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0 && properties != null && initCount == 0)
                Columns.AddRange(properties.Cast<PropertyDescriptor>()
                    .Select((p, i) => new GridColumn { FieldName = p.Name, Caption = p.DisplayName, Visible = true, VisibleIndex = i }).ToArray());
            RebuildColumns();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            GridBox box = Box;
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                int handle = rows.IndexOf(e.NewIndex);
                if (box != null && handle >= 0 && handle < box.RowCount) box.InvalidateRow(handle);
                return;
            }
            if (e.ListChangedType != ListChangedType.ItemAdded && e.ListChangedType != ListChangedType.ItemDeleted && e.ListChangedType != ListChangedType.ItemMoved)
                properties = ListBindingHelper.GetListItemProperties(GridControl?.DataSource ?? list);
            RefreshRows();
        }

        /// <summary>Lays the visible columns out in the DataGridView (fixed ones first, then by VisibleIndex) and refreshes the rows.</summary>
        internal void RebuildColumns()
        {
            GridBox box = Box;
            if (box == null || initCount > 0)
            {
                RefreshRows();
                return;
            }
            HideEditor();
            ApplyOptions();
            building = true;
            try
            {
                box.Columns.Clear();
                foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : 1)
                    .ThenBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex))
                {
                    var boxColumn = new DataGridViewTextBoxColumn
                    {
                        HeaderText = string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption,
                        Width = Math.Max(5, column.Width),
                        Tag = column,
                        ValueType = typeof(object),
                        SortMode = DataGridViewColumnSortMode.Programmatic,
                        Frozen = column.Fixed == FixedStyle.Left,
                    };
                    box.Columns.Add(boxColumn);
                    if (column == sortColumn)
                        boxColumn.HeaderCell.SortGlyphDirection = sortDescending ? SortOrder.Descending : SortOrder.Ascending;
                }
            }
            finally { building = false; }
            if (DisplayIndex(focusedColumn) < 0)
                focusedColumn = box.Columns.Cast<DataGridViewColumn>().Select(c => (GridColumn)c.Tag).FirstOrDefault(c => c.OptionsColumn.AllowFocus);
            RefreshRows();
        }

        /// <summary>Recomputes which list rows are shown and in what order; focus stays on the same handle.</summary>
        internal void RefreshRows()
        {
            HideEditor();
            int previous = focusedRow;
            var shown = new List<int>();
            for (int i = 0; i < (list?.Count ?? 0); i++)
                if (filter == null || filter.Any(all => all.All(atom => Matches(atom, i)))) shown.Add(i);
            if (sortColumn != null)
            {
                Dictionary<int, object> keys = shown.ToDictionary(i => i, i => GetListValue(i, sortColumn));
                shown.Sort((a, b) =>
                {
                    int result = CompareValues(keys[a], keys[b]);
                    return (sortDescending ? -result : result) != 0 ? (sortDescending ? -result : result) : a.CompareTo(b);
                });
            }
            rows = shown;
            focusedRow = rows.Count == 0 ? GridControl.InvalidRowHandle : Math.Min(Math.Max(focusedRow, 0), rows.Count - 1);
            selection.Clear();
            if (focusedRow >= 0) selection.Add(focusedRow);
            GridBox box = Box;
            if (box != null && initCount == 0)
            {
                building = true;
                try { box.RowCount = box.ColumnCount > 0 ? rows.Count : 0; }
                finally { building = false; }
                box.Invalidate();
                Push();
            }
            if (previous != focusedRow) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(focusedRow));
        }

        internal void ApplyOptions()
        {
            GridBox box = Box;
            if (box == null) return;
            box.MultiSelect = OptionsSelection.MultiSelect;
            box.SelectionMode = OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect
                ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            box.RowHeadersVisible = OptionsView.ShowIndicator && indicatorWidth != 0;
            if (indicatorWidth > 0) box.RowHeadersWidth = Math.Max(4, indicatorWidth);
            box.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            box.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            GridControl.GroupPanel.Visible = OptionsView.ShowGroupPanel;
            Push();
        }

        internal void Repaint()
        {
            Box?.Invalidate();
        }

        /// <summary>Shows the view's focused cell and selected rows in the DataGridView.</summary>
        private void Push()
        {
            GridBox box = Box;
            if (box == null || initCount > 0 || box.ColumnCount == 0 || box.RowCount != rows.Count) return;
            building = true;
            try
            {
                int column = Math.Max(0, DisplayIndex(focusedColumn));
                box.CurrentCell = focusedRow >= 0 ? box[column, focusedRow] : null;
                box.ClearSelection();
                foreach (int handle in GetSelectedRows())
                    foreach (DataGridViewCell cell in box.Rows[handle].Cells) cell.Selected = true;
            }
            catch (InvalidOperationException) { }
            finally { building = false; }
        }

        /// <summary>Takes the focused cell and the selection over from the DataGridView after a click or a key.</summary>
        internal void Pull()
        {
            GridBox box = Box;
            if (box == null || building) return;
            int previous = focusedRow;
            bool pushBack = false;
            DataGridViewCell cell = box.CurrentCell;
            if (cell != null && cell.RowIndex < rows.Count)
            {
                focusedRow = cell.RowIndex;
                var column = (GridColumn)box.Columns[cell.ColumnIndex].Tag;
                if (column.OptionsColumn.AllowFocus) focusedColumn = column;
                else pushBack = true;
            }
            selection.Clear();
            if (OptionsSelection.MultiSelect)
                foreach (DataGridViewCell selected in box.SelectedCells) selection.Add(selected.RowIndex);
            if (pushBack) Push();
            if (previous != focusedRow) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(focusedRow));
        }

        internal void SortBy(GridColumn column)
        {
            DefaultBoolean allow = column.OptionsColumn.AllowSort;
            if (allow == DefaultBoolean.False || allow == DefaultBoolean.Default && !OptionsCustomization.AllowSort) return;
            int source = GetDataSourceRowIndex(focusedRow);
            sortDescending = column == sortColumn && !sortDescending;
            sortColumn = column;
            foreach (DataGridViewColumn boxColumn in Box.Columns)
                boxColumn.HeaderCell.SortGlyphDirection = boxColumn.Tag != column ? SortOrder.None : sortDescending ? SortOrder.Descending : SortOrder.Ascending;
            RefreshRows();
            FocusedRowHandle = GetRowHandle(source);
        }

        internal object GetDisplayValue(int rowHandle, GridColumn column)
        {
            return GetRowCellValue(rowHandle, column) ?? (column.ColumnEdit as RepositoryItemComboBox)?.NullText;
        }

        internal void RaiseKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        internal void RaisePopupMenuShowing(bool inRow)
        {
            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(new GridHitInfo(inRow)));
        }

        /// <summary>Opens the focused cell's editor, if the view, the column and its options allow editing.</summary>
        internal void ShowEditor(char? typed)
        {
            GridBox box = Box;
            GridColumn column = focusedColumn;
            int index = DisplayIndex(column);
            if (box == null || editor != null || focusedRow < 0 || index < 0 || !OptionsBehavior.Editable
                || !column.OptionsColumn.AllowEdit)
                return;
            editValue = GetRowCellValue(focusedRow, column);
            var args = new CustomRowCellEditEventArgs(focusedRow, column, column.ColumnEdit, editValue);
            CustomRowCellEdit?.Invoke(this, args);
            editorItem = args.RepositoryItem ?? defaultEdit;
            editRow = focusedRow;
            editColumn = column;
            Control current = editor = editorItem.CreateEditor(editValue);
            current.Bounds = box.GetCellDisplayRectangle(index, focusedRow, false);
            box.Controls.Add(current);
            current.Focus();
            var text = current as TextBox;
            if (text != null && !text.ReadOnly)
            {
                if (typed.HasValue) text.Text = typed.Value.ToString();
                if (typed.HasValue || !OptionsBehavior.AutoSelectAllInEditor) text.SelectionStart = text.TextLength;
                else text.SelectAll();
            }
            var popup = current as PopupContainerEdit;
            if (popup != null)
            {
                popup.PopupClosed += accepted =>
                {
                    if (accepted) CloseEditor();
                    else HideEditor();
                    box.Focus();
                };
                popup.ShowPopup();
            }
            else
                current.Leave += (s, e) => box.BeginInvoke(new Action(() => { if (editor == current) CloseEditor(); }));
        }

        /// <summary>Validates the editor's value and writes it to the cell; on failure the error is shown and the editor stays.</summary>
        internal bool PostEditor()
        {
            if (editor == null) return true;
            var e = new BaseContainerValidateEditorEventArgs(editorItem.GetEditValue(editor, editValue));
            ValidatingEditor?.Invoke(this, e);
            string error = e.Valid ? SetValue(editRow, editColumn, e.Value) : e.ErrorText ?? "Invalid value";
            if (error != null)
            {
                errorTip.Show(error, editor, 0, editor.Height, 3000);
                return false;
            }
            HideEditor();
            return true;
        }

        internal void CloseEditor()
        {
            if (!PostEditor()) HideEditor();
        }

        internal void HideEditor()
        {
            Control old = editor;
            if (old == null) return;
            editor = null;
            errorTip.Hide(old);
            old.Parent?.Controls.Remove(old);
            old.Dispose();
            RefreshRowCell(editRow, editColumn);
        }

        private string SetValue(int rowHandle, GridColumn column, object value)
        {
            if (rowHandle < 0 || rowHandle >= rows.Count) return null;
            int source = rows[rowHandle];
            if (column.UnboundType != UnboundColumnType.Bound)
                CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, source, value, false));
            else
            {
                PropertyDescriptor property = Property(column);
                if (property == null || property.IsReadOnly) return null;
                try
                {
                    property.SetValue(list[source], ConvertTo(value, property.PropertyType));
                }
                catch (Exception ex)
                {
                    return (ex is TargetInvocationException ? ex.InnerException : ex).Message;
                }
            }
            RefreshRowCell(rowHandle, column);
            return null;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            var text = value as string;
            if (text != null)
                return text.Length == 0 && target != type ? null : TypeDescriptor.GetConverter(target).ConvertFromString(text);
            return Convert.ChangeType(value, target);
        }

        private object GetListValue(int source, GridColumn column)
        {
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                var e = new CustomColumnDataEventArgs(column, source, null, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            PropertyDescriptor property = Property(column);
            return property == null ? null : property.GetValue(list[source]);
        }

        private PropertyDescriptor Property(GridColumn column)
        {
            return column.FieldName == null || properties == null ? null : properties.Find(column.FieldName, false);
        }

        private int DisplayIndex(GridColumn column)
        {
            GridBox box = Box;
            if (box == null || column == null) return -1;
            for (int i = 0; i < box.ColumnCount; i++)
                if (box.Columns[i].Tag == column) return i;
            return -1;
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            try { return Comparer.Default.Compare(a, b); }
            catch (ArgumentException) { return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture); }
        }

        private static List<List<Match>> ParseFilter(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var any = new List<List<Match>>();
            foreach (string part in Regex.Split(text, @"\s+or\s+", RegexOptions.IgnoreCase))
            {
                var all = new List<Match>();
                foreach (string atom in Regex.Split(part, @"\s+and\s+", RegexOptions.IgnoreCase))
                {
                    Match match = FilterAtom.Match(atom);
                    if (!match.Success) return null;
                    all.Add(match);
                }
                any.Add(all);
            }
            return any;
        }

        private bool Matches(Match atom, int source)
        {
            string name = atom.Groups["f"].Value;
            GridColumn column = Columns.FirstOrDefault(c => c.FieldName == name);
            object raw = column != null ? GetListValue(source, column) : properties?.Find(name, true)?.GetValue(list[source]);
            string value = Convert.ToString(raw), literal = atom.Groups["v"].Value;
            if (literal.StartsWith("'")) literal = literal.Substring(1, literal.Length - 2).Replace("''", "'");
            switch (atom.Groups["fn"].Success ? atom.Groups["fn"].Value.ToLowerInvariant() : atom.Groups["op"].Value)
            {
                case "contains": return value.IndexOf(literal, StringComparison.Ordinal) >= 0;
                case "startswith": return value.StartsWith(literal, StringComparison.Ordinal);
                case "endswith": return value.EndsWith(literal, StringComparison.Ordinal);
                case "<>":
                case "!=": return value != literal;
                default: return value == literal;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (list is IBindingList bindingList) bindingList.ListChanged -= OnListChanged;
                errorTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo(bool inRow) { InRow = inRow; }
        public bool InRow { get; }
    }
}
