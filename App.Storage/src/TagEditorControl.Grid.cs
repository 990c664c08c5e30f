/*
 * Drives the grid and log behaviour of a tag editor control. Live value and status cells are
 * filled on demand from tagSource.Watch, and edits to live values are parsed and sent to
 * plcSession as MessageDispatcher messages. OnCustomRowCellEdit picks the editor for each live
 * cell. Tags with one element are edited as text and written in OnCustomColumnData. Array tags are
 * edited through the shared popupDocker and written in OnQueryResultValue. Cell validation checks
 * tag ids, addresses and device text, and a size-capped logEntries list backs logView, which can
 * be copied or cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using SwPlcComSdk;
using NorneZo.Data;

namespace App.Storage
{
    internal partial class TagEditorControl : DevExpress.XtraEditors.XtraUserControl, IGridContainer
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on managed disposal, while base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RefreshVisibleRows(object sender, EventArgs e)
        {
            // Only a fixed number of rows, counted from the top visible row, is repainted, so only
            // on-screen rows re-read their live data; the loop stops early once the handle equals
            // the value stored at index 229.
            foreach (int i in Enumerable.Range(0, ResourceTables.GetIntAt(8)))
            {
                int rowHandle = gridView.GetVisibleRowHandle(gridView.TopRowIndex + i);

                if (rowHandle == ResourceTables.GetIntAt(229))
                {
                    break;
                }

                // Refreshing these two cells makes the grid request them again, and for these
                // columns the values come through OnCustomColumnData.
                gridView.RefreshRowCell(rowHandle, ColumnLiveValue);
                gridView.RefreshRowCell(rowHandle, ColumnLiveStatus);
            }
        }

        private void AppendLogEntry(string text)
        {
            // Once the count reaches AppConstants.DefaultTimeout, the oldest entry is dropped
            // before the new one is added, so the list never grows past that size.
            if (this.logEntries.Count >= AppConstants.DefaultTimeout)
            {
                this.logEntries.RemoveAt(0);
            }

            this.logEntries.Add(new LogData
            {
                Date = DateTime.Now.ToString(ConstantsHelper.occ(1836)),
                Value = text
            });
            // The binding source is reset so logView reloads the list after the add and the
            // possible removal.
            logBindingSource.ResetBindings(false);

            // While this menu item is checked, the newest entry is selected and focused, which
            // keeps the log showing its latest line.
            if (this.exportLogMenuItem.Checked)
            {
                int rowHandle = logView.GetRowHandle(logEntries.Count - 1);
                logView.SelectRow(rowHandle);
                logView.FocusedRowHandle = rowHandle;
            }
        }

        #region WinForm

        private void OnLogGridPopupShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // The context menu is offered only when the click hit a row.
            e.Allow = e.HitInfo.InRow;
            logMenu.Enabled = e.HitInfo.InRow;
        }

        private void ToggleGroupPanel(object sender, EventArgs e)
        {
            if (!gridView.OptionsView.ShowGroupPanel)
            {
                gridView.OptionsView.ShowGroupPanel = true;
                return;
            }
            gridView.OptionsView.ShowGroupPanel = false;
        }

        private void OnCustomColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            GridColumn column = e.Column;
            // This column handles both directions: IsGetData means the grid is asking for a value,
            // otherwise the user committed an edit.
            if (column == this.ColumnLiveValue)
            {
                TagData data = tagSource.Tags[e.ListSourceRowIndex];
                if (e.IsGetData)
                {
                    // Cells stay empty until the source has a non-null Watch object.
                    if (tagSource.Watch == null)
                    {
                        return;
                    }
                    if (!tagSource.Watch.IsOpen)
                    {
                        return;
                    }
                    // A tag with one element reads index 0 as a single object, and any other count
                    // reads the whole array, which OnCustomRowCellEdit later sends to the popup
                    // editor.
                    if (data.NumberOfArray == 1)
                    {
                        e.Value = tagSource.Watch.ReadObject(data.TagId, 0);
                        return;
                    }
                    e.Value = tagSource.Watch.ReadArray(data.TagId);
                    return;
                }

                // Writes are skipped when there is no session or no value, and for arrays, which
                // are written through OnQueryResultValue instead.
                if (this.plcSession == null)
                {
                    return;
                }
                if (e.Value == null)
                {
                    return;
                }
                if (e.Value is Array)
                {
                    return;
                }
                object buffer = 0;
                // The edited text is parsed by the tag's DataType and DisplayFormat, and on
                // failure a message box is shown and nothing is sent.
                if (!TagValueConverter.TryParseTagValue(data.DataType, e.Value.ToString(), data.DisplayFormat, out buffer))
                {
                    MessageBox.Show(NorneZo.Properties.Resources.InvalidValue, Messages.Caption, MessageBoxButtons.OK, (MessageBoxIcon)ResourceTables.GetIntAt(43));
                    return;
                }
                // Each edit sends its own message holding a single tag id and value pair.
                MessageDispatcher message = new MessageDispatcher();
                message.Add(data.TagId, buffer);
                plcSession.Send(message);
                return;
            }

            // The status column is read-only here, so set-data calls are ignored.
            if (e.Column != this.ColumnLiveStatus)
            {
                return;
            }
            TagData tagData = tagSource.Tags[e.ListSourceRowIndex];
            if (!e.IsGetData)
            {
                return;
            }
            if (tagSource.Watch == null)
            {
                return;
            }
            if (!tagSource.Watch.IsOpen)
            {
                return;
            }
            // The raw value from ReadOffset is treated as an SwPlcCode and turned into display
            // text.
            SwPlcCode code = (SwPlcCode)tagSource.Watch.ReadOffset(tagData.TagId);
            e.Value = this.GetPlcCodeText(code);
        }

        private string GetPlcCodeText(SwPlcCode code)
        {
            string text = string.Empty;
            // Two specific codes get their own texts, and every other code falls through to the
            // third text.
            if ((int)code == ResourceTables.GetIntAt(16))
            {
                text = ConstantsHelper.occ(1844);
            }
            else if ((int)code == ResourceTables.GetIntAt(18))
            {
                text = ConstantsHelper.occ(11637);
            }
            else
            {
                text = ConstantsHelper.occ(12557);
            }
            return text;
        }

        private void OnCustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            TagData data = default(TagData);
            if (e.Column != this.ColumnLiveValue)
            {
                return;
            }

            // The row handle is converted to a data source index, because handles differ from list
            // positions when the view is sorted or grouped.
            int index = this.gridView.GetDataSourceRowIndex(e.RowHandle);
            data = tagSource.Tags[index];

            // A null cell, which occurs when the watch is absent or closed, gets the plain text
            // editor.
            if (e.CellValue == null)
            {
                e.RepositoryItem = this.textEditRepository;
                return;
            }
            // Tags whose NumberOfArray is 1 or less are edited as plain text and written in
            // OnCustomColumnData. Larger ones use the popup editor and are written in
            // OnQueryResultValue.
            if (data.NumberOfArray <= 1)
            {
                e.RepositoryItem = this.textEditRepository;
                return;
            }

            // popupDocker is shared by all rows, so its Owner, SelectedTag and state are set here
            // before the popup opens; OnQueryDisplayText and OnQueryResultValue then read this
            // row's data.
            popupDocker.Owner = e.CellValue;
            popupDocker.SelectedTag = data;
            popupDocker.ResetState();
            e.RepositoryItem = this.popupEditRepository;
        }

        private void OnRefreshTagEditor(object sender, EventArgs e)
        {
            popupDocker.ApplyTags();
        }

        private void OnQueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            // After an edit the display shows the edited data; until then it shows the original
            // cell value.
            if (popupDocker.IsModified)
            {
                e.DisplayText = TagValueConverter.FormatTagValue(popupDocker.ExportedData, popupDocker.SelectedTag.DisplayFormat);
                return;
            }
            e.DisplayText = TagValueConverter.FormatTagValue(popupDocker.Owner, popupDocker.SelectedTag.DisplayFormat);
        }

        private void OnQueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            // An unmodified popup leaves the cell value as it was and sends nothing.
            if (!popupDocker.IsModified)
            {
                return;
            }

            // The edited data becomes the cell value and is sent at once as a message for this
            // single tag.
            e.Value = popupDocker.ExportedData;
            MessageDispatcher message = new MessageDispatcher();
            message.Add(popupDocker.SelectedTag.TagId, e.Value);
            plcSession.Send(message);
        }

        private void SelectRowAndColumn(int index)
        {
            // The index is first mapped through tagSource.GetIndex to a list index and then to a row handle.
            // It is not used as a row handle directly.
            int tagIndex = tagSource.GetIndex(index);
            int rowHandle = gridView.GetRowHandle(tagIndex);
            gridView.RefreshRowCell(rowHandle, ColumnLiveValue);
            gridView.RefreshRowCell(rowHandle, ColumnLiveStatus);
        }

        private void OnValidateEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // rowIndex is used only by the address branch, to look up the focused tag's DataType.
            int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);

            if (this.gridView.FocusedColumn == this.ColumnTagId)
            {
                TagIdMatcher matcher = new TagIdMatcher();
                matcher.TagId = e.Value.ToString().ParseIntOrDefault(0);
                // A negative id is rejected, and any existing tag that the matcher accepts makes
                // the new id a duplicate.
                if (matcher.TagId < 0)
                {
                    e.Valid = false;
                    e.ErrorText = NorneZo.Properties.Resources.TagIdNegative;
                    return;
                }
                if (((IEnumerable<TagData>)tagSource.Tags).Where(matcher.Matches).Count() > 0)
                {
                    e.Valid = false;
                    e.ErrorText = NorneZo.Properties.Resources.TagIdDuplicate;
                }
                return;
            }

            if (this.gridView.FocusedColumn == this.ColumnAddress)
            {
                string text = (string)e.Value;
                // A blank address is accepted without further checks.
                if (text.Trim().Length == 0)
                {
                    return;
                }

                // The Convert.ToInt32 results are discarded; they only test whether the text
                // parses, and any exception, including one from Substring, marks the cell invalid.
                try
                {
                    // For one data type, both suffix strings are stripped, and the text is split
                    // on a separator; when there are exactly two parts, the number part is
                    // reformatted and joined back, and the result replaces e.Value.
                    if ((int)TagContext.Tags[rowIndex].DataType == ResourceTables.GetIntAt(52))
                    {
                        text = text.ToUpper().Replace(ConstantsHelper.occ(3071), string.Empty);
                        text = text.ToUpper().Replace(ConstantsHelper.occ(3065), string.Empty);
                        string[] parts = text.Split(new char[] { (char)ResourceTables.GetIntAt(47) });
                        if (parts.Length == 2)
                        {
                            string head = parts[0];
                            int number = parts[1].ParseIntOrDefault(0);
                            text = string.Concat(head, number.ToString(ConstantsHelper.occ(3067)));
                        }
                        e.Value = text;
                    }

                    // The last character selects the base used to parse the text before it: one
                    // suffix uses the base stored at index 21, the other uses octal, and without a
                    // suffix the whole text is parsed with the base stored at index 52.
                    if (string.Equals(text.Substring(text.Length - 1, 1).ToUpper(), ConstantsHelper.occ(3071)))
                    {
                        Convert.ToInt32(text.Substring(0, text.Length - 1), ResourceTables.GetIntAt(21));
                    }
                    else if (string.Equals(text.Substring(text.Length - 1, 1).ToUpper(), ConstantsHelper.occ(3065)))
                    {
                        Convert.ToInt32(text.Substring(0, text.Length - 1), 8);
                    }
                    else
                    {
                        Convert.ToInt32(text.Substring(0, text.Length), ResourceTables.GetIntAt(52));
                    }
                }
                catch
                {
                    e.ErrorText = NorneZo.Properties.Resources.InvalidComment;
                    e.Valid = false;
                }
                return;
            }

            if (this.gridView.FocusedColumn == this.ColumnDevice)
            {
                // Device text longer than the limit at index 26 is rejected, and the limit is
                // placed into the error message.
                if (e.Value.ToString().Length > ResourceTables.GetIntAt(26))
                {
                    e.Valid = false;
                    e.ErrorText = string.Format(NorneZo.Properties.Resources.TextTooLong, (object)ResourceTables.GetIntAt(26));
                }
            }
        }

        private void OnTagGridPopupShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            e.Allow = e.HitInfo.InRow;
            gridMenu.Enabled = e.HitInfo.InRow;
        }

        private void CopyLogToClipboard(object sender, EventArgs e)
        {
            // The selected row handles are used directly as indexes into logEntries, and each row
            // becomes one line made of its date, its value and a newline.
            int[] rows = this.logView.GetSelectedRows();
            StringBuilder msg = new StringBuilder();

            foreach (int index in rows)
            {
                LogData data = this.logEntries[index];

                msg.Append(string.Format(ConstantsHelper.occ(1843), data.Date, data.Value, Environment.NewLine));
            }

            // Passing true keeps the copied text on the clipboard after the application exits.
            Clipboard.SetDataObject(msg.ToString(), true);
        }

        private void ClearLog(object sender, EventArgs e)
        {
            this.logEntries.Clear();
            // The list is cleared and the bindings are reset, so logView shows an empty log.
            logBindingSource.ResetBindings(false);
        }

        private void OnScrollMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Each click flips the clicked menu item's check state.
            item.Checked = !item.Checked;
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl together with one specific key copies the focused cell's text.
            if (!e.Control)
            {
                return;
            }

            if ((int)e.KeyCode != ResourceTables.GetIntAt(210))
            {
                return;
            }

            if (gridView.GetFocusedValue() != null)
            {
                Clipboard.SetDataObject(gridView.GetFocusedValue().ToString(), true);
            }

            // The key is marked handled even when the focused value is null and nothing was
            // copied.
            e.Handled = true;
        }

        #endregion
    }
}
