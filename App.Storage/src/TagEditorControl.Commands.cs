/*
 * Runs the tag grid's commands: bulk edits of one column, writing live values out through
 * plcSession, inserting, copying and pasting tags, clearing, column visibility per view level,
 * context menu state, launching the script editor and read-only mode. Every handler turns grid row
 * handles into indexes into tagSource.Tags with gridView.GetDataSourceRowIndex before it reads or
 * changes a tag. Handlers that change the list call tagSource.Tags.ResetBindings afterwards and
 * then SelectTabPage. Copy and paste share one clipboard format, the full name of List<TagData>,
 * which UpdateMenuState also checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using NorneZo.Data;

namespace App.Storage
{
    internal partial class TagEditorControl : XtraUserControl, IGridContainer
    {
        /// <summary>
        /// Acts on the focused column. Live value cells go to SendTagValues, and ID and address
        /// cells are refused. Any other column is edited in TagGridForm on a copy of the focused
        /// row, and that one column's value is then copied onto every selected row.
        /// </summary>
        private void EditSelectedRows(object sender, EventArgs e)
        {
            // Handles are read before the dialog opens and are mapped to data source indexes one
            // at a time in the loop below.
            var selectedRows = gridView.GetSelectedRows();

            GridColumn column = gridView.FocusedColumn;

            if (column == null)
            {
                MessageBox.Show(Messages.NoColumnSelected, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (column == ColumnLiveValue)
            {
                SendTagValues();
                return;
            }

            if (column == ColumnTagId || column == ColumnAddress)
            {
                MessageBox.Show(string.Format(Messages.ColumnNotEditable, column.Caption), Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            int focusedIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
            // The form edits a clone, so cancelling leaves the focused tag as it was; the focused
            // tag changes only in the loop, and only if it is selected.
            TagData source = tagSource.Tags[focusedIndex].Clone();

            using (var form = new TagGridForm(source, column))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
            }

            foreach (var rowHandle in selectedRows)
            {
                int index = gridView.GetDataSourceRowIndex(rowHandle);
                TagData target = tagSource.Tags[index];

                // Only the focused column's property is copied. A column not in this chain changes
                // no tag, but the bindings are still reset.
                if (column == ColumnDisplayFormat)
                    target.DisplayFormat = source.DisplayFormat;
                else if (column == ColumnDevice)
                    target.Device = source.Device;
                else if (column == ColumnDataType)
                    target.DataType = source.DataType;
                else if (column == ColumnNumberOfArray)
                    target.NumberOfArray = source.NumberOfArray;
                else if (column == ColumnMonitor)
                    target.IsMonitor = source.IsMonitor;
                else if (column == ColumnComment)
                    target.Comment = source.Comment;
                else if (column == ColumnNotify)
                    target.IsNotify = source.IsNotify;
                else if (column == ColumnTagName)
                    target.TagName = source.TagName;
            }

            // The properties were set directly on the tag objects, so a list reset is raised to
            // make the bound grid read them again.
            tagSource.Tags.ResetBindings();
            SelectTabPage();
        }


        /// <summary>
        /// Returns at once unless the live value column is focused. The focused cell seeds
        /// TagFormatDialog, and the entered text is parsed for each selected tag's own data type
        /// and sent.
        /// </summary>
        private void SendTagValues()
        {
            GridView view = gridControl.MainView as GridView;

            if (view.FocusedColumn != ColumnLiveValue)
                return;

            var focusedArray = view.FocusedValue as Array;
            // For an array cell the dialog starts from its first element; for example, a value of
            // {7, 8} opens with 7.
            object focusedValue = focusedArray != null ? focusedArray.GetValue(0) : view.FocusedValue;

            int focusedIndex = gridView.GetDataSourceRowIndex(view.FocusedRowHandle);
            TagData focusedTag = tagSource.Tags[focusedIndex];

            string text;
            TagDataDisplayFormat displayFormat;

            using (var dialog = new TagFormatDialog(focusedValue, focusedTag.DisplayFormat))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                // The dialog's Tag, turned into text, is the value to write, and SelectedFormat is
                // the format it is parsed with.
                text = dialog.Tag.ToString();
                displayFormat = dialog.SelectedFormat;
            }

            var values = new List<Tuple<int, object>>();
            object value = null;

            int[] selectedRows = ((GridView)gridControl.MainView).GetSelectedRows();

            // Each selected row is parsed on its own. A row whose text does not parse for its data
            // type is left out, and the other rows are still sent.
            for (int i = 0; i < selectedRows.Length; i++)
            {
                int index = gridView.GetDataSourceRowIndex(selectedRows[i]);
                TagData tag = tagSource.Tags[index];

                if (tag.NumberOfArray > 1)
                {
                    // One entered text is repeated for every element. For example, 3 elements and
                    // text "5" give {"5", "5", "5"}.
                    string[] texts = Enumerable.Repeat(text, tag.NumberOfArray).ToArray();
                    if (TagValueConverter.TryParseTagValues(tag.DataType, texts, displayFormat, out value, false))
                        values.Add(Tuple.Create(tag.TagId, value));
                }
                else if (TagValueConverter.TryParseTagValue(tag.DataType, text, displayFormat, out value))
                {
                    values.Add(Tuple.Create(tag.TagId, value));
                }
            }

            // When no row parsed, nothing is sent.
            if (values.Count <= 0)
                return;

            // All tag ID and value pairs go into one dispatcher, so they are handed to a single
            // Send call.
            var dispatcher = new MessageDispatcher();
            foreach (var item in values)
            {
                dispatcher.Add(item.Item1, item.Item2);
            }

            plcSession.Send(dispatcher);
        }


        /// <summary>
        /// An empty list takes new tags at index 0 whatever the selection is. Otherwise they go at
        /// the index of the first returned selected handle, and with no selection nothing happens.
        /// </summary>
        private void InsertTags(object sender, EventArgs e)
        {
            var selectedRows = gridView.GetSelectedRows();

            int index;
            if (tagSource.Tags.Count == 0)
            {
                index = 0;
            }
            else
            {
                if (selectedRows.Length == 0)
                    return;

                index = gridView.GetDataSourceRowIndex(selectedRows[0]);
            }

            AddTags(index);
        }


        private void CopyTagsToClipboard(object sender, EventArgs e)
        {
            var selectedRows = gridView.GetSelectedRows();

            if (selectedRows.Length == 0)
                return;

            // The list holds the tag objects themselves, not clones; the clipboard gets them when
            // SetDataObject runs.
            var tags = new List<TagData>(selectedRows.Length);

            foreach (var rowHandle in selectedRows)
            {
                int index = gridView.GetDataSourceRowIndex(rowHandle);
                tags.Add(tagSource.Tags[index]);
            }

            // The format name is the type's full name, which is what GetDataPresent and GetData
            // with typeof(List<TagData>) look up when pasting. Passing false means the data is not
            // kept on the clipboard after the application exits.
            Clipboard.SetDataObject(new DataObject(typeof(List<TagData>).FullName, tags), false);
        }


        private void PasteTagsFromClipboard(object sender, EventArgs e)
        {
            var selectedRows = gridView.GetSelectedRows();

            if (selectedRows.Length == 0)
                return;

            // Pasted tags go in before the first returned selected row. A selection is needed even
            // though the list may be empty.
            int insertIndex = gridView.GetDataSourceRowIndex(selectedRows[0]);

            IDataObject data = Clipboard.GetDataObject();

            if (data == null || !data.GetDataPresent(typeof(List<TagData>)))
                return;

            var pasted = data.GetData(typeof(List<TagData>)) as List<TagData>;

            if (pasted == null)
                return;

            // The index grows with each insert, so tags keep their clipboard order; for example,
            // three tags pasted at index 4 land at 4, 5 and 6.
            foreach (var tag in pasted)
            {
                // Each tag is cloned, so tags pasted in the process they were copied from do not
                // share the copied rows' objects.
                tagSource.Tags.Insert(insertIndex++, tag.Clone());
            }

            tagSource.Tags.ResetBindings();
            SelectTabPage();
        }


        private void SaveAndClearTags(object sender, EventArgs e)
        {
            // Tags are saved before clearing, so closing keeps the edits. ConfirmAndClearTags clears
            // without saving.
            Save(FilePath);
            ClearTags();
            SelectTabPage();
        }


        private void ConfirmAndClearTags(object sender, EventArgs e)
        {
            // Only a Yes answer clears the list. No clears and closing the box leave it alone.
            if (MessageBox.Show(Messages.ConfirmClear, Messages.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            ClearTags();
            SelectTabPage();
        }


        private void ClearTags()
        {
            tagSource.Tags.Clear();
            tagSource.Tags.ResetBindings();
        }


        /// <summary>
        /// Standard shows the columns a tag needs, Custom adds the display and notify options, and
        /// TagList shows every column. An undefined level changes nothing and returns false.
        /// </summary>
        public bool SetViewLevel(ViewLevel level)
        {
            if (!Enum.IsDefined(typeof(ViewLevel), level))
                return false;

            // Traced by level: standard hides format, monitor, notify and comment; custom shows
            // the first three and hides comment; tagList shows all four.
            foreach (GridColumn column in new[] { ColumnDisplayFormat, ColumnMonitor, ColumnNotify })
                column.Visible = level != ViewLevel.standard;
            ColumnComment.Visible = level == ViewLevel.tagList;
            return true;
        }


        private void UpdateMenuState(object sender, CancelEventArgs e)
        {
            // Read before the null column check, but only MenuProperties uses it.
            bool clipboardHasTags = Clipboard.GetDataObject()?.GetDataPresent(typeof(List<TagData>)) == true;

            GridColumn column = gridView.FocusedColumn;

            if (column == null)
                return;

            bool valueColumn = false;
            bool lockedColumn = false;

            if (column == ColumnLiveValue || column == ColumnDisplayFormat)
                valueColumn = true;
            else if (column == ColumnTagId || column == ColumnAddress)
                lockedColumn = true;

            // Read-only, busy and View mode each lock the menu.
            bool locked = isReadOnly || isBusy || Mode == EditMode.View;

            // For ColumnDisplayFormat, and for ColumnLiveValue outside View mode, MenuCopy takes
            // locked itself, not its negation, so it is enabled only while locked. Other editable
            // columns enable it only while unlocked.
            if (valueColumn)
            {
                if (column == ColumnLiveValue && Mode == EditMode.View)
                    MenuCopy.Enabled = false;
                else
                    MenuCopy.Enabled = locked;
            }
            else if (lockedColumn)
            {
                MenuCopy.Enabled = false;
            }
            else
            {
                MenuCopy.Enabled = !locked;
            }

            MenuDelete.Enabled = !locked;
            MenuPaste.Enabled = !locked;
            MenuExport.Enabled = !locked;
            MenuRefresh.Enabled = !locked;
            MenuSelectAll.Enabled = !locked;
            MenuImport.Enabled = !locked;
            // Needs both an unlocked grid and tags of the copied format on the clipboard.
            MenuProperties.Enabled = !locked & clipboardHasTags;
        }


        private void OpenScriptEditor(object sender, EventArgs e)
        {
            // The search text is passed to the editor, so an empty box stops before any process
            // starts.
            if (searchBox.Text.Length == 0)
            {
                MessageBox.Show(Messages.NoSearchText, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();

                psi.FileName = AppSettingsProvider.Current.ScriptEditor;
                psi.Arguments = AppSettingsProvider.Current.ScriptEditorArgs;

                // Each occurrence of AppConstants.CompanyName in the configured arguments is
                // replaced with the search text, with every double quote in it turned into
                // backslash and quote; for example, a"b becomes a\"b.
                if (psi.Arguments.Length > 0)
                    psi.Arguments = psi.Arguments.Replace(AppConstants.CompanyName, searchBox.Text.Replace("\"", "\\\""));

                Process.Start(psi);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Messages.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A readOnly value of true turns off adding and removing tags and is passed to the applier
        /// as IsEnabled before the applier's options go to the listed columns.
        /// </summary>
        private void ApplyReadOnlyMode(bool readOnly)
        {
            var applier = new ColumnOptionsApplier();
            applier.IsEnabled = readOnly;

            // When readOnly is true, adding and removing tags is disabled.
            ButtonRemoveTag.Enabled = !applier.IsEnabled;
            ButtonAddTag.Enabled = !applier.IsEnabled;

            // The applier's options go to these columns only. ColumnLiveValue is set apart below,
            // and ColumnDisplayFormat is not touched here.
            var columns = new List<GridColumn>();
            columns.Add(ColumnTagId);
            columns.Add(ColumnDevice);
            columns.Add(ColumnAddress);
            columns.Add(ColumnDataType);
            columns.Add(ColumnNumberOfArray);
            columns.Add(ColumnComment);
            columns.Add(ColumnMonitor);
            columns.Add(ColumnNotify);
            columns.Add(ColumnTagName);

            // The tag name is editable only when readOnly is true and the mode is not View.
            if (applier.IsEnabled && Mode != EditMode.View)
                ColumnLiveValue.OptionsColumn.AllowEdit = true;
            else
                ColumnLiveValue.OptionsColumn.AllowEdit = false;

            // ApplyOptions runs once for each listed column, in the order they were added.
            columns.ForEach(applier.ApplyOptions);
        }
    }
}
