using System;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using NorneZo.Data;

namespace App.Storage
{
    internal partial class TagEditorControl : XtraUserControl, IGridContainer
    {
        /// <summary>
        /// Sets up the combo column and turns its edit value into one built from the tag behind the
        /// focused row. Owner and ComboEditor must be assigned before either method runs.
        /// </summary>
        internal sealed class ComboColumnHandler
        {
            public RepositoryItemComboBox ComboEditor;
            public TagEditorControl Owner;

            internal void SetupComboColumn(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7832));
                ComboEditorHelper.SetEditor(e, ComboEditor);
            }

            internal void ConvertEditValue(object sender, ConvertEditValueEventArgs e)
            {
                // The focused row handle is turned into a data-source row index before indexing
                // the tag list, because the grid's row handles need not match positions in the
                // source.
                int rowIndex = RowIndexHelper.GetDataSourceRowIndex(Owner.gridView, FocusedRowHelper.GetFocusedRowHandle(Owner.gridView));
                TagData tag = TagDataReader.GetAt(TagCollectionProvider.GetTags(Owner.tagSource), rowIndex);
                ConvertValueWriter.SetValue(e, ComboValueBuilder.Build(ConvertValueHelper.GetValue(e), ComboItemKeyHelper.GetKey(tag)));
                // Marking the event handled keeps the value built above, so the editor does not
                // apply its own conversion over it.
                ConvertArgsHelper.SetHandled(e, true);
            }
        }

        /// <summary>
        /// Every method acts only on its argument, so the single Default instance can serve all
        /// columns.
        /// </summary>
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
            public static readonly ColumnHandlers Default = new ColumnHandlers();

            internal void ApplyDefaultCaption(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(8457));
            }

            internal void ApplyUnboundColumnType(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7844));
                // The unbound type comes from a resource table entry rather than a literal.
                // ApplyUnboundColumnTypeAlt uses the same entry and differs only in caption.
                UnboundColumnHelper.SetUnboundType(e, (UnboundColumnType)ResourceTables.GetIntAt(42));
                // This is the flag ColumnOptionsApplier writes as !IsEnabled, so false here
                // matches its enabled case.
                ColumnOptionsWriter.SetFlag(ColumnOptionsHelper.GetOptions(e), false);
            }

            internal void ApplyUnboundColumnTypeAlt(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7863));
                UnboundColumnHelper.SetUnboundType(e, (UnboundColumnType)ResourceTables.GetIntAt(42));
                ColumnOptionsWriter.SetFlag(ColumnOptionsHelper.GetOptions(e), false);
            }

            internal void ApplyHeaderText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(8432));
            }

            internal void ApplyToolTipText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(8445));
            }

            internal void ApplyFilterText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(8426));
            }

            internal void ApplySortText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7873));
            }

            internal void ApplyGroupText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7895));
            }

            internal void ApplyWidthText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7913));
            }

            internal void ApplyFormatText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7904));
            }

            internal void ApplyEditText(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(8404));
                ColumnSettingsHelper.Apply(e, ResourceTables.GetIntAt(248));
            }

            internal void ApplyFixedStyle(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7928));
                ColumnSettingsHelper.Apply(e, ResourceTables.GetIntAt(110));
                // The column is pinned after its caption and settings are applied, so it stays in
                // view while the grid scrolls horizontally.
                FixedStyleHelper.SetFixed(e, FixedStyle.Left);
            }

            internal void ApplyAlignment(GridColumn e)
            {
                GridColumnHelper.SetCaption(e, ConstantsHelper.GetString(7419));
                ColumnSettingsHelper.Apply(e, ResourceTables.GetIntAt(19));
                // Near is written into the text options of the column's appearance, which puts the
                // text at the leading edge of the cell.
                AlignmentHelper.SetHorzAlignment(AlignmentSource.GetTextOptions(ColumnFieldHelper.GetAppearance(e)), HorzAlignment.Near);
            }

            internal int GetColumnIndex(TagRecord e)
            {
                return ColumnIndexHelper.GetIndex(e);
            }
        }

        /// <summary>
        /// IsEnabled drives both the option flag and the follow-up call. The flag is written as its
        /// inverse, so enabled columns get false.
        /// </summary>
        internal sealed class ColumnOptionsApplier
        {
            public bool IsEnabled;

            internal void ApplyOptions(GridColumn e)
            {
                OptionsColumn options = ColumnOptionsHelper.GetOptions(e);
                ColumnOptionsWriter.SetFlag(options, !IsEnabled);
                if (IsEnabled)
                {
                    // All three message arguments use the same table entry.
                    MessageHelper.Apply(ColumnTagHelper.Get(e), MessageArguments.Create(ResourceTables.GetIntAt(249), ResourceTables.GetIntAt(249), ResourceTables.GetIntAt(249)));
                }
                else
                {
                    // Disabled columns get their tag reset instead of a message being applied.
                    ColumnRefreshHelper.Reset(ColumnTagHelper.Get(e));
                }
            }
        }

        /// <summary>
        /// This is an id-equality predicate. TagId must be set before Matches is used, and each
        /// item's id is read through TagIdHelper.
        /// </summary>
        internal sealed class TagIdMatcher
        {
            public int TagId;

            internal bool Matches(TagData e)
            {
                return TagIdHelper.GetId(e) == TagId;
            }
        }

        /// <summary>
        /// Disabled is 0, so a default-initialised EditMode is Disabled. Values follow declaration
        /// order, so reordering the members changes them.
        /// </summary>
        public enum EditMode
        {
            Disabled,
            Enabled,
            View = Enabled,
            Online = Enabled
        }

        /// <summary>
        /// The values are None = 0, Partial = 1 and Full = 2, and None is the default.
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
