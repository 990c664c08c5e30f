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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RefreshVisibleRows(object sender, EventArgs e)
        {
            // Walks a fixed number of rows starting from the GridRowCounter position. It stops
            // early when the lookup returns the end value.
            foreach (int i in Enumerable.Range(0, ResourceTables.GetIntAt(8)))
            {
                int iRow = GridRowLookup.tme(this.gridView, GridRowCounter.tmc(this.gridView) + i);

                if (iRow == ResourceTables.GetIntAt(229))
                {
                    break;
                }

                GridRowColumnSetter.tmg(this.gridView, iRow, this.ColumnTagName);
                GridRowColumnSetter.tmg(this.gridView, iRow, this.actionColumn);
            }
        }

        /// <summary>
        /// Keeps the log capped at the AppConstants.DefaultTimeout count. One old entry is dropped
        /// per new one, so the oldest goes first.
        /// </summary>
        private void AppendLogEntry(string text)
        {
            if (this.logEntries.Count >= AppConstants.DefaultTimeout)
            {
                this.logEntries.RemoveAt(0);
            }

            this.logEntries.Add(new LogData
            {
                Date = DateTime.Now.ToString(ConstantsHelper.occ(1836)),
                Value = text
            });
            BindingSourceEnabler.tmw(this.logBindingSource, false);

            // When the menu item is checked, the newest entry is selected and focused, which keeps
            // the log scrolled to the end.
            if (this.exportLogMenuItem.Checked)
            {
                int rowHandle = GridRowFinder.tna(this.logView, this.logEntries.Count - 1);
                GridRowSelector.tnc(this.logView, rowHandle);
                GridRowFocuser.tne(this.logView, rowHandle);
            }
        }

        #region WinForm

        private void OnLogGridPopupShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            PopupMenuArgsWriter.tnk(e, GridHitInfoReader.tni(PopupMenuArgsReader.tng(e)));
            bnl.rdw(this.logMenu, GridHitInfoReader.tni(PopupMenuArgsReader.tng(e)));
        }

        private void ToggleGroupPanel(object sender, EventArgs e)
        {
            // The group panel is shown when the check passes and hidden otherwise.
            if (GridHasRowsChecker.tnm(this.gridView))
            {
                GridGroupPanelShower.tno(this.gridView);
                return;
            }
            GridGroupPanelHider.tnq(this.gridView);
        }

        private void OnCustomColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            GridColumn column = e.Column;
            if (column == this.ColumnTagName)
            {
                TagData data = TagDataReader.smu(TagCollectionProvider.pzy(this.tagSource), e.ListSourceRowIndex);
                if (e.IsGetData)
                {
                    // Cells stay empty until the source has a non-null object that passes csm.tny.
                    if (atm.ppy(this.tagSource) == null)
                    {
                        return;
                    }
                    if (!csm.tny(atm.ppy(this.tagSource)))
                    {
                        return;
                    }
                    if (atg.ppm(data) == 1)
                    {
                        e.Value = cpe.thi(atm.ppy(this.tagSource), TagIdHelper.ppu(data), 0);
                        return;
                    }
                    e.Value = cpd.thg(atm.ppy(this.tagSource), TagIdHelper.ppu(data));
                    return;
                }

                if (this.plcSession == null)
                {
                    return;
                }
                if (e.Value == null)
                {
                    return;
                }
                // Array values are never written back through this path.
                if (e.Value is Array)
                {
                    return;
                }
                // The buffer is filled only on a successful conversion. On failure the user is
                // told and no message is sent.
                object buffer = 0;
                if (!cax.seu(ati.ppq(data), e.Value.ToString(), ComboItemKeyHelper.sjm(data), ref buffer))
                {
                    amp.pcg(csp.toe(), amo.pce(), MessageBoxButtons.OK, (MessageBoxIcon)ResourceTables.GetIntAt(43));
                    return;
                }
                MessageDispatcher message = atd.ppg();
                atl.ppw(message, TagIdHelper.ppu(data), buffer);
                atp.pqe(this.plcSession, message);
                return;
            }

            // The action column is read-only: only reads are answered, and writes are ignored.
            if (e.Column != this.actionColumn)
            {
                return;
            }
            TagData tagData = TagDataReader.smu(TagCollectionProvider.pzy(this.tagSource), e.ListSourceRowIndex);
            if (!e.IsGetData)
            {
                return;
            }
            if (atm.ppy(this.tagSource) == null)
            {
                return;
            }
            if (!csm.tny(atm.ppy(this.tagSource)))
            {
                return;
            }
            SwPlcCode code = (SwPlcCode)PlcCodeCaster.tjs(atm.ppy(this.tagSource), TagIdHelper.ppu(tagData));
            e.Value = this.GetPlcCodeText(code);
        }

        /// <summary>
        /// Two controller codes have their own text. Every other code falls back to the third text.
        /// </summary>
        private string GetPlcCodeText(SwPlcCode code)
        {
            string str = string.Empty;
            if ((int)code == ResourceTables.GetIntAt(16))
            {
                str = ConstantsHelper.occ(1844);
            }
            else if ((int)code == ResourceTables.GetIntAt(18))
            {
                str = ConstantsHelper.occ(11637);
            }
            else
            {
                str = ConstantsHelper.occ(12557);
            }
            return str;
        }

        private void OnCustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            TagData data = default(TagData);
            if (e.Column != this.ColumnTagName)
            {
                return;
            }

            // Row handles differ from list indices once the grid is sorted or grouped, so the tag
            // is looked up by its data source index.
            int index = this.gridView.GetDataSourceRowIndex(e.RowHandle);
            data = TagDataReader.smu(TagCollectionProvider.pzy(this.tagSource), index);

            if (e.CellValue == null)
            {
                e.RepositoryItem = this.textEditRepository;
                return;
            }
            // Tags where atg.ppm returns 1 or less are edited as plain text and written in
            // OnCustomColumnData. Larger ones use the popup editor and are written in
            // OnQueryResultValue.
            if (atg.ppm(data) <= 1)
            {
                e.RepositoryItem = this.textEditRepository;
                return;
            }

            // The popup docker is loaded with this row's value and tag before it is assigned. The
            // display and result handlers read the tag back from it.
            cst.tom(this.popupDocker, e.CellValue);
            csu.too(this.popupDocker, data);
            csv.toq(this.popupDocker);
            e.RepositoryItem = this.popupEditRepository;
        }

        private void OnRefreshTagEditor(object sender, EventArgs e)
        {
            csx.tou(this.popupDocker);
        }

        private void OnQueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            if (csy.tow(this.popupDocker))
            {
                e.DisplayText = ComboValueBuilder.qiy(csz.toy(this.popupDocker), ComboItemKeyHelper.sjm(cta.tpa(this.popupDocker)));
                return;
            }
            e.DisplayText = ComboValueBuilder.qiy(ctc.tpe(this.popupDocker), ComboItemKeyHelper.sjm(cta.tpa(this.popupDocker)));
        }

        private void OnQueryResultValue(object sender, DevExpress.XtraEditors.Controls.QueryResultValueEventArgs e)
        {
            // If the popup check fails, e.Value is left as the editor produced it and nothing is
            // sent to the controller.
            if (!ctd.tpg(this.popupDocker))
            {
                return;
            }

            e.Value = csz.toy(this.popupDocker);
            MessageDispatcher message = atd.ppg();
            atl.ppw(message, TagIdHelper.ppu(cta.tpa(this.popupDocker)), e.Value);
            atp.pqe(this.plcSession, message);
        }

        private void SelectRowAndColumn(int index)
        {
            // The index is first mapped through ctg.tpm to a list index and then to a row handle.
            // It is not used as a row handle directly.
            int tagIndex = ctg.tpm(this.tagSource, index);
            int rowHandle = GridRowFinder.tna(this.gridView, tagIndex);
            GridRowColumnSetter.tmg(this.gridView, rowHandle, this.ColumnTagName);
            GridRowColumnSetter.tmg(this.gridView, rowHandle, this.actionColumn);
        }

        private void OnValidateEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            int rowIndex = cth.tpo(this.gridView);

            if (this.gridView.FocusedColumn == this.ColumnDeviceName)
            {
                TagIdMatcher matcher = new TagIdMatcher();
                matcher.TagId = aso.poc(e.Value.ToString(), 0);
                // Negative ids are rejected before the duplicate check. Any existing tag matching
                // the parsed id makes the entry invalid.
                if (matcher.TagId < 0)
                {
                    e.Valid = false;
                    e.ErrorText = ctl.tpw();
                    return;
                }
                if (((IEnumerable<TagData>)TagCollectionProvider.pzy(this.tagSource)).Where(matcher.Matches).Count() > 0)
                {
                    e.Valid = false;
                    e.ErrorText = ctn.tqa();
                }
                return;
            }

            if (this.gridView.FocusedColumn == this.ColumnGroupName)
            {
                string text = (string)e.Value;
                // An empty group address is accepted without any parsing.
                if (StringCharConverter.phs(text).Length == 0)
                {
                    return;
                }

                // Every step from here on may throw, and the catch turns any exception into a
                // validation error. The parse results are discarded; they serve only to reject
                // malformed addresses.
                try
                {
                    if ((int)ati.ppq(TagDataReader.smu(TagCollectionProvider.pzy(cto.tqc(this)), rowIndex)) == ResourceTables.GetIntAt(52))
                    {
                        text = Joiner.qqs(CharSequenceConverter.ozg(text), ConstantsHelper.occ(3071), string.Empty);
                        text = Joiner.qqs(CharSequenceConverter.ozg(text), ConstantsHelper.occ(3065), string.Empty);
                        string[] parts = text.Split(new char[] { (char)ResourceTables.GetIntAt(47) });
                        // Only text that splits into exactly two parts is reformatted. Otherwise
                        // the stripped text is written back unchanged.
                        if (parts.Length == 2)
                        {
                            string head = parts[0];
                            int number = aso.poc(parts[1], 0);
                            text = NameFormatter.oxc(head, number.ToString(ConstantsHelper.occ(3067)));
                        }
                        e.Value = text;
                    }

                    // The last character decides which parse is used. That character is removed
                    // from the text before parsing, except in the final branch.
                    if (BooleanHelper.ozi(CharSequenceConverter.ozg(text.Substring(text.Length - 1, 1)), ConstantsHelper.occ(3071)))
                    {
                        NumberConverter.rrd(text.Substring(0, text.Length - 1), ResourceTables.GetIntAt(21));
                    }
                    else if (BooleanHelper.ozi(CharSequenceConverter.ozg(text.Substring(text.Length - 1, 1)), ConstantsHelper.occ(3065)))
                    {
                        NumberConverter.rrd(text.Substring(0, text.Length - 1), 8);
                    }
                    else
                    {
                        NumberConverter.rrd(text.Substring(0, text.Length), ResourceTables.GetIntAt(52));
                    }
                }
                catch
                {
                    e.ErrorText = ctq.tqg();
                    e.Valid = false;
                }
                return;
            }

            if (this.gridView.FocusedColumn == this.ColumnDataType)
            {
                // The error text includes the length limit, so the user sees the allowed maximum.
                if (e.Value.ToString().Length > ResourceTables.GetIntAt(26))
                {
                    e.Valid = false;
                    e.ErrorText = Formatter2.oxa(ctr.tqi(), (object)ResourceTables.GetIntAt(26));
                }
            }
        }

        private void OnTagGridPopupShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            PopupMenuArgsWriter.tnk(e, GridHitInfoReader.tni(PopupMenuArgsReader.tng(e)));
            bnl.rdw(this.gridMenu, GridHitInfoReader.tni(PopupMenuArgsReader.tng(e)));
        }

        private void CopyLogToClipboard(object sender, EventArgs e)
        {
            int[] rows = this.logView.GetSelectedRows();
            StringBuilder msg = new StringBuilder();

            // With nothing selected, an empty string is copied.
            foreach (int index in rows)
            {
                // Selected row handles index logEntries directly. This holds only while the log
                // view keeps rows in list order, without sorting or grouping.
                LogData data = this.logEntries[index];

                StringBuilderWriter.qoo(msg, all.ozy(ConstantsHelper.occ(1843),
                                        data.Date,
                                        data.Value,
                                        DefaultTextProvider.rob()));
            }

            cos.tgk(msg.ToString());
        }

        private void ClearLog(object sender, EventArgs e)
        {
            this.logEntries.Clear();
            // The binding source is notified the same way as after an append.
            BindingSourceEnabler.tmw(this.logBindingSource, false);
        }

        private void OnScrollMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            item.Checked = !item.Checked;
        }

        private void OnGridKeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control)
            {
                return;
            }

            if ((int)e.KeyCode != ResourceTables.GetIntAt(210))
            {
                return;
            }

            if (bhy.qsw(this.gridView) != null)
            {
                cos.tgk(bhy.qsw(this.gridView).ToString());
            }

            // The key is marked handled even when there is no value to copy, so the grid never
            // processes this shortcut itself.
            e.Handled = true;
        }

        #endregion
    }
}
