/*
 * Nested helpers that configure columns of the tag editor's DevExpress grid: captions, widths,
 * unbound types, editors, read-only state and cell appearance. ComboColumnHandler attaches a combo
 * box editor and turns non-string edit values into text using the focused tag's DisplayFormat.
 * ColumnHandlers holds static per-column delegates and a Default instance whose methods each set
 * up one kind of column. ColumnOptionsApplier toggles editing and shading, and TagIdMatcher tests
 * tags by id. The two enums define extra names that share the values of existing members.
 */
using System;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using NorneZo.Data;
using System.Drawing;

namespace App.Storage
{
    internal partial class TagEditorControl : XtraUserControl, IGridContainer
    {
        internal sealed class ComboColumnHandler
        {
            public RepositoryItemComboBox ComboEditor;
            public TagEditorControl Owner;

            internal void SetupComboColumn(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7832);
                column.ColumnEdit = ComboEditor;
            }

            /// <summary>
            /// The row is the focused grid row mapped to its data source index, so Tags must be
            /// ordered like the grid's data source. A string is kept as it is. Any other value is
            /// formatted with that tag's DisplayFormat, and setting Handled stops the grid from
            /// converting it again.
            /// </summary>
            internal void ConvertEditValue(object sender, ConvertEditValueEventArgs e)
            {
                int rowIndex = Owner.gridView.GetDataSourceRowIndex(Owner.gridView.FocusedRowHandle);
                TagData tag = Owner.tagSource.Tags[rowIndex];
                e.Value = e.Value as string ?? TagValueConverter.FormatTagValue(e.Value, tag.DisplayFormat);
                e.Handled = true;
            }
        }

        [Serializable]
        internal sealed class ColumnHandlers
        {
            public static Action<GridColumn> CaptionAction;
            public static Action<GridColumn> VisibilityAction;
            public static Action<GridColumn> ReadOnlyAction;
            public static Action<GridColumn> SortAction;
            public static Action<GridColumn> FilterAction;
            public static Action<GridColumn> GroupAction;
            public static Action<GridColumn> WidthAction;
            public static Action<GridColumn> AlignAction;
            public static Action<GridColumn> FormatAction;
            public static Action<GridColumn> EditAction;
            public static Action<GridColumn> ToolTipAction;
            public static Action<GridColumn> SummaryAction;
            public static Action<GridColumn> FixedAction;
            public static Func<TagRecord, int> ColumnIndexSelector;
            /// <summary>
            /// Shared instance; the Apply methods keep no state of their own and change only the
            /// column passed in.
            /// </summary>
            public static readonly ColumnHandlers Default = new ColumnHandlers();

            internal void ApplyDefaultCaption(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(8457);
            }

            /// <summary>
            /// Unbound columns get their values from code rather than from a data field, so editing
            /// is turned off. The Alt variant below differs only in its caption.
            /// </summary>
            internal void ApplyUnboundColumnType(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7844);
                column.UnboundType = (UnboundColumnType)ResourceTables.GetIntAt(42);
                column.OptionsColumn.AllowEdit = false;
            }

            internal void ApplyUnboundColumnTypeAlt(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7863);
                column.UnboundType = (UnboundColumnType)ResourceTables.GetIntAt(42);
                column.OptionsColumn.AllowEdit = false;
            }

            internal void ApplyHeaderText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(8432);
            }

            internal void ApplyToolTipText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(8445);
            }

            internal void ApplyFilterText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(8426);
            }

            internal void ApplySortText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7873);
            }

            internal void ApplyGroupText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7895);
            }

            internal void ApplyWidthText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7913);
            }

            internal void ApplyFormatText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7904);
            }

            internal void ApplyEditText(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(8404);
                column.Width = ResourceTables.GetIntAt(248);
            }

            /// <summary>
            /// Fixing the column on the left keeps it in view while the grid scrolls horizontally.
            /// </summary>
            internal void ApplyFixedStyle(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7928);
                column.Width = ResourceTables.GetIntAt(110);
                column.Fixed = FixedStyle.Left;
            }

            /// <summary>
            /// Near alignment puts cell text at the start edge, which is the left in left-to-right
            /// layouts.
            /// </summary>
            internal void ApplyAlignment(GridColumn column)
            {
                column.Caption = ConstantsHelper.GetString(7419);
                column.Width = ResourceTables.GetIntAt(19);
                column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            }

            /// <summary>
            /// Returns the record's TagId, which matches the Func&lt;TagRecord, int&gt; shape of
            /// ColumnIndexSelector.
            /// </summary>
            internal int GetColumnIndex(TagRecord record)
            {
                return record.TagId;
            }
        }

        internal sealed class ColumnOptionsApplier
        {
            public bool IsEnabled;

            /// <summary>
            /// Works inversely: IsEnabled true makes the column read-only and shades its cells with
            /// equal red, green and blue parts, which gives a gray. False allows editing, and Reset
            /// restores the default cell appearance.
            /// </summary>
            internal void ApplyOptions(GridColumn column)
            {
                OptionsColumn options = column.OptionsColumn;
                options.AllowEdit = !IsEnabled;
                if (IsEnabled)
                {
                    column.AppearanceCell.BackColor = Color.FromArgb(ResourceTables.GetIntAt(249), ResourceTables.GetIntAt(249), ResourceTables.GetIntAt(249));
                }
                else
                {
                    column.AppearanceCell.Reset();
                }
            }
        }

        internal sealed class TagIdMatcher
        {
            public int TagId;

            /// <summary>
            /// The signature fits Predicate&lt;TagData&gt;, so a TagIdMatcher with TagId set can be
            /// passed to searches over tag lists.
            /// </summary>
            internal bool Matches(TagData tag)
            {
                return tag.TagId == TagId;
            }
        }

        /// <summary>
        /// View and Online share Enabled's value 1, so they can't be told apart at run time, and
        /// ToString on that value may return any of the three names.
        /// </summary>
        public enum EditMode
        {
            Disabled,
            Enabled,
            View = Enabled,
            Online = Enabled
        }

        /// <summary>
        /// standard, custom and tagList are aliases of None, Partial and Full, with values 0, 1 and
        /// 2.
        /// </summary>
        public enum ViewLevel
        {
            None,
            Partial,
            Full,
            standard = None,
            custom = Partial,
            tagList = Full
        }
    }
}
