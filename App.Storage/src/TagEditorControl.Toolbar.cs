/*
 * Provides the toolbar, validation and editing logic of a tag editor user control. Edits are
 * copied into the project configuration, checked three ways against tagSource, and any failure is
 * shown in a warning box. Tags are added through a dialog and removed from the grid selection.
 * Each edit marks the hosting tab page through SelectTabPage. The start/stop toggle creates
 * plcSession first and then tagSession on top of it, and both share tagSource. Stopping the
 * session or calling ReleaseResources stops both sessions and unsubscribes tagSource.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using NorneZo.Data;
using NorneZo.Properties;
using NorneZo.SwCom;

namespace App.Storage
{
    internal partial class TagEditorControl : DevExpress.XtraEditors.XtraUserControl, IGridContainer
    {
        /// <summary>
        /// Replaces the config's tag list with one TagItem2 wrapper per tag in tagSource, sets the
        /// name and then validates. It returns false only when an exception is thrown. The outcome
        /// of ValidateTagData does not change the return value, but a failed check still shows its
        /// own warning.
        /// </summary>
        public bool ImportTagData(string name)
        {
            try
            {
                ProjectConfig config = tagSource.Context;
                // Clearing first means repeated imports rebuild the list instead of adding entries
                // twice.
                config.Tags.Clear();
                foreach (TagData tag in tagSource.Tags)
                {
                    TagItem2 item = new TagItem2(tag);
                    config.Tags.Add(item);
                }
                config.Name = name;
                ValidateTagData(name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Resources.ImportTagDataFailed, ex.Message), Resources.MessageCaption
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }

            return true;
        }

        public bool ValidateTagData(string name)
        {
            string result = string.Empty;
            // The validator fills result with the details. On failure the warning shows the
            // resource title, a stored separator string and those details.
            bool valid = TagValidator.Validate(name, tagSource.Tags.ToList(), out result);
            if (!valid)
            {
                StringBuilder builder = new StringBuilder(string.Concat(Resources.TagDataInvalid, ConstantsHelper.GetStringAt(3069)));
                builder.Append(result);

                MessageBox.Show(builder.ToString(), Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return valid;
        }

        public void EnableActionButton(string text = null)
        {
            actionButton.Checked = true;
        }

        public void EnableRevertButton(string text = null)
        {
            revertButton.Checked = true;
        }

        public void EnableApplyButton()
        {
            // Apply can only be checked in online mode; in any other mode the call does nothing.
            if (Mode != EditMode.Online)
            {
                return;
            }

            applyButton.Checked = true;
        }

        public void SetSearchText(string text = null)
        {
            if (text != null)
            {
                searchBox.Text = text;
            }

            // The script button is checked whether or not text is given; a null text keeps the
            // current search text.
            scriptButton.Checked = true;
        }

        /// <summary>
        /// Only unchecks buttons and never checks one back, so each flag clears its own button
        /// independently of the others.
        /// </summary>
        public void UpdateButtonStates()
        {
            if (isBusy)
            {
                actionButton.Checked = false;
            }

            if (isReadOnly)
            {
                revertButton.Checked = false;
            }

            if (isBatchMode)
            {
                applyButton.Checked = false;
            }
        }

        /// <summary>
        /// ValidateSyntax, ValidateSemantics and ValidateReferences share one pattern. Each calls a
        /// tagSource check that returns its details through an out string. On failure it shows the
        /// shared failure title, a separator and the details, then returns the check's result.
        /// </summary>
        public bool ValidateSyntax()
        {
            string result;
            bool valid = tagSource.Validate(out result);
            if (!valid)
            {
                StringBuilder builder = new StringBuilder(string.Concat(Resources.ValidationFailed, ConstantsHelper.GetStringAt(3069)));
                builder.Append(result);

                MessageBox.Show(builder.ToString(), Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return valid;
        }

        public bool ValidateSemantics()
        {
            string result;
            bool valid = tagSource.ValidateContext(out result);
            if (!valid)
            {
                StringBuilder builder = new StringBuilder(string.Concat(Resources.ValidationFailed, ConstantsHelper.GetStringAt(3069)));
                builder.Append(result);

                MessageBox.Show(builder.ToString(), Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return valid;
        }

        public bool ValidateReferences()
        {
            string result;
            bool valid = tagSource.ValidateAccess(out result);
            if (!valid)
            {
                StringBuilder builder = new StringBuilder(string.Concat(Resources.ValidationFailed, ConstantsHelper.GetStringAt(3069)));
                builder.Append(result);

                MessageBox.Show(builder.ToString(), Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return valid;
        }

        /// <summary>
        /// Busy takes precedence over read-only. Batch mode replaces any earlier text with the
        /// batch text plus the settings name formatted in. A running script appends the checked
        /// text, with a separator only if text already exists. For example, busy with a script
        /// running gives the busy text, the separator, then the checked text.
        /// </summary>
        public void UpdateStatusLabel()
        {
            string statusText = string.Empty;
            if (isBusy)
            {
                statusText = Resources.StatusBusy;
            }
            else if (isReadOnly)
            {
                statusText = Resources.StatusReadOnly;
            }

            if (isBatchMode)
            {
                statusText = Resources.StatusBatch;
                statusText = string.Concat(statusText, string.Format(ConstantsHelper.GetStringAt(1626), tagSource.Context.Settings.Name));
            }

            if (isScriptRunning)
            {
                if (!string.IsNullOrEmpty(statusText))
                {
                    statusText = string.Concat(statusText, ConstantsHelper.GetStringAt(1619));
                }

                statusText = string.Concat(statusText, Resources.StatusChecked);
            }

            statusLabel.Text = statusText;
        }

        /// <summary>
        /// Prefixes a stored string to the hosting tab page's text at most once; the StartsWith
        /// check stops repeated edits from stacking prefixes. Nothing happens in online mode or
        /// when the parent is not an XtraTabPage.
        /// </summary>
        public void SelectTabPage()
        {
            if (Mode == EditMode.Online)
            {
                return;
            }

            XtraTabPage page = Parent as XtraTabPage;
            if (page == null)
            {
                return;
            }

            if (page.Text.StartsWith(ConstantsHelper.GetStringAt(3365)))
            {
                return;
            }

            page.Text = string.Concat(ConstantsHelper.GetStringAt(3365), page.Text);
            page.Tooltip = page.Text;
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            AddTags(-1);
        }

        /// <summary>
        /// Creates dialog.Size tags from a single dialog entry. The last character of the start
        /// address chooses the radix: one stored suffix means base 16, another means base 8, and
        /// anything else parses the whole text as decimal. The suffix and digit count are kept so
        /// that every generated address is written in the same form.
        /// </summary>
        private void AddTags(int index = -1)
        {
            char? hexSuffix = null;
            int hexDigits = 0;
            char? octalSuffix = null;
            int octalDigits = 0;

            using (TagEditorForm dialog = new TagEditorForm(tagSource.Tags))
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                int start = 0;
                string address = dialog.Comment;
                if (address.Substring(address.Length - 1, 1).ToUpper() == ConstantsHelper.GetStringAt(3071))
                {
                    start = Convert.ToInt32(address.Substring(0, address.Length - 1), 16);
                    hexSuffix = address.Last();
                    // The digit count, excluding the suffix, becomes the padding width for the
                    // later hex addresses.
                    hexDigits = address.Length - 1;
                }
                else if (address.Substring(address.Length - 1, 1).ToUpper() == ConstantsHelper.GetStringAt(3065))
                {
                    start = Convert.ToInt32(address.Substring(0, address.Length - 1), 8);
                    octalSuffix = address.Last();
                    octalDigits = address.Length - 1;
                }
                else
                {
                    start = Convert.ToInt32(address, 10);
                }

                // Each tag occupies its type's word count times the array length. For example, a
                // 2-word type with Index 3 gives stride 6, so a decimal start of 100 yields
                // addresses 100, 106 and 112.
                int stride = WordCountCalculator.GetWordCount(dialog.DataType) * dialog.Index;
                for (int i = 0; i < dialog.Size; i++)
                {
                    TagData tag = new TagData();
                    // Tag ids run consecutively from dialog.Address, independent of the address
                    // stride.
                    tag.TagId = dialog.Address + i;
                    tag.Device = dialog.Name;

                    if (dialog.DataType == TagDataType.Boolean)
                    {
                        // Boolean tags get their address from the bit helper instead of linear
                        // stride arithmetic.
                        int value = BitAddressHelper.GetAddress(start, i, stride);
                        tag.Address = value.ToString();
                    }
                    else if (hexSuffix.HasValue)
                    {
                        int value = start + i * stride;
                        // Formatted with a pattern built from hexDigits, then the original suffix
                        // character is appended.
                        tag.Address = value.ToString(string.Format(ConstantsHelper.GetStringAt(1106), hexDigits)) + hexSuffix.ToString();
                    }
                    else if (octalSuffix.HasValue)
                    {
                        // Padded with zeros to the original digit count, then suffixed. For
                        // example, with width 4 the value 17 becomes octal 21 and is written as
                        // 0021.
                        tag.Address = Convert.ToString(start + i * stride, 8).PadLeft(octalDigits, '0') + octalSuffix.ToString();
                    }
                    else
                    {
                        int value = start + i * stride;
                        tag.Address = value.ToString();
                    }

                    tag.DataType = dialog.DataType;
                    tag.NumberOfArray = dialog.Index;

                    if (index < 0)
                    {
                        tagSource.Tags.Add(tag);
                    }
                    else
                    {
                        // A negative index appends. Otherwise index++ keeps the new tags in dialog
                        // order starting at the chosen position.
                        tagSource.Tags.Insert(index++, tag);
                    }
                }

                // A single reset after the loop refreshes the bound views once for all added tags.
                tagSource.Tags.ResetBindings();
                SelectTabPage();
            }
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.ConfirmDelete, Resources.MessageCaption
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            RemoveSelectedRows();
            SelectTabPage();
        }

        /// <summary>
        /// Grid row handles are mapped to data source indices, because the grid's order can differ
        /// from the list's order.
        /// </summary>
        private void RemoveSelectedRows()
        {
            int[] selectedRows = gridView.GetSelectedRows();
            if (selectedRows.Length == 0)
            {
                return;
            }

            int count = gridView.SelectedRowsCount;
            int[] indices = new int[count];
            int n = 0;
            foreach (int rowHandle in selectedRows)
            {
                indices[n] = gridView.GetDataSourceRowIndex(rowHandle);
                n++;
            }

            // Sorts the indices in descending order so each removal leaves the positions still
            // pending untouched. Removing 2 before 5 would shift the old row 5 to 4 and delete the
            // wrong tag.
            for (n = 0; n < count - 1; n++)
            {
                for (int j = n + 1; j < count; j++)
                {
                    if (indices[n] < indices[j])
                    {
                        int temp = indices[n];
                        indices[n] = indices[j];
                        indices[j] = temp;
                    }
                }
            }

            // List-change events are muted during the removals, and one ResetBindings afterwards
            // refreshes the views.
            bindingSource.RaiseListChangedEvents = false;
            for (n = 0; n < count; n++)
            {
                tagSource.Tags.RemoveAt(indices[n]);
            }
            bindingSource.RaiseListChangedEvents = true;

            tagSource.Tags.ResetBindings();
        }

        private void OnSettingsClick(object sender, EventArgs e)
        {
            TagDefinition definition = tagSource.Context.Settings;
            // The dialog opens read-only while busy, while the control is read-only, or in online
            // mode.
            bool readOnly = isBusy || isReadOnly || Mode == EditMode.Online;

            using (SettingsDialog dialog = new SettingsDialog(definition, readOnly))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Stores a clone of the dialog's config rather than the dialog's own object.
                    tagSource.Context.Settings = dialog.CurrentConfig.Clone();
                    SelectTabPage();
                }
            }
        }

        private void ToggleSession(object sender, EventArgs e)
        {
            if (ignoreToggle)
            {
                ignoreToggle = false;
                return;
            }

            // ignoreToggle is set before the button is unchecked. If unchecking calls this handler
            // again, that call only clears the flag and returns.
            if (!CanStartSession() || !CheckTarget())
            {
                ignoreToggle = true;
                actionButton.Checked = false;
                return;
            }

            // The new check state drives the rest of the method: revert is disabled and read-only
            // mode is applied while running.
            bool running = actionButton.Checked;
            revertButton.Enabled = !running;
            ApplyReadOnlyMode(running);

            // Compared with isBusy so that a call with an unchanged state only refreshes the
            // button text and the status label.
            if (running != isBusy)
            {
                isBusy = running;

                if (running)
                {
                    // The index is built before either session is created.
                    tagSource.BuildIndex();

                    TagDefinition definition = new TagDefinition();
                    definition.Id = Guid.NewGuid().ToString();
                    definition.Kind = TagDefinition.TagKind.Generated;
                    definition.Name = ConstantsHelper.GetStringAt(1644);
                    definition.Comment = ConstantsHelper.GetStringAt(1638);

                    // Notifications are posted through the SynchronizationContext captured on the
                    // calling thread.
                    plcSession = new TagSession2(definition, tagSource
                        , new NotifyContext(SynchronizationContext.Current, new SendOrPostCallback(OnCodeSourceNotified)));
                    plcSession.Start(ThreadPriority.Normal);
                    // Blocks until the session reports ready, so HasError below reflects the
                    // outcome of startup.
                    plcSession.WaitUntilReady();

                    // isBusy is already true at this point. Unchecking the button is the only
                    // cleanup this path performs.
                    if (plcSession.HasError)
                    {
                        AppendLogEntry(plcSession.Error.Message);
                        actionButton.Checked = false;
                        return;
                    }

                    try
                    {
                        // The subscription needs a ready plcSession. A failure of any kind is
                        // logged with a fixed message and the button is unchecked.
                        tagSource.Subscribe(definition.Name);
                    }
                    catch
                    {
                        AppendLogEntry(Resources.LoadTagsFailed);
                        actionButton.Checked = false;
                        return;
                    }

                    // tagSession is built on plcSession and starts suspended; only then does the
                    // script button become usable.
                    tagSession = new TagSession(tagSource, plcSession
                        , new NotifyContext(SynchronizationContext.Current, new SendOrPostCallback(OnWorkerNotified)));
                    tagSession.Start(ThreadPriority.Normal);
                    tagSession.IsSuspended = true;
                    scriptButton.Enabled = true;
                    AppendLogEntry(Resources.SessionStarted);
                }
                else
                {
                    // Stops plcSession before tagSession, the reverse of the order used in
                    // ReleaseResources. Each field is nulled after it is stopped.
                    scriptButton.Checked = false;

                    if (plcSession != null)
                    {
                        plcSession.Stop();
                        plcSession = null;
                    }

                    if (tagSession != null)
                    {
                        tagSession.Stop();
                        tagSession = null;
                    }

                    tagSource.Unsubscribe();
                    scriptButton.Enabled = false;
                    AppendLogEntry(Resources.SessionStopped);
                }
            }

            // The button's text and tooltip follow the final check state, including an uncheck
            // caused by an error above.
            if (actionButton.Checked)
            {
                actionButton.Text = Resources.StopText;
                actionButton.ToolTip = Resources.StopToolTip;
            }
            else
            {
                actionButton.Text = Resources.StartText;
                actionButton.ToolTip = Resources.StartToolTip;
            }

            UpdateStatusLabel();
        }

        /// <summary>
        /// Logs only Info and Warning notifications; the message's Sender holds the text to log.
        /// </summary>
        private void OnWorkerNotified(object state)
        {
            NotifyMessage message = (NotifyMessage)state;
            SwComNotifyCode code = message.Code;
            if (code == SwComNotifyCode.Info || code == SwComNotifyCode.Warning)
            {
                AppendLogEntry((string)message.Sender);
            }
        }

        /// <summary>
        /// Stops tagSession, then plcSession, unsubscribes tagSource and stops scriptRunner.
        /// Nulling each field means a second call skips the stops, but it still calls Unsubscribe.
        /// </summary>
        public void ReleaseResources()
        {
            if (tagSession != null)
            {
                tagSession.Stop();
                tagSession = null;
            }

            if (plcSession != null)
            {
                plcSession.Stop();
                plcSession = null;
            }

            tagSource.Unsubscribe();

            if (scriptRunner != null)
            {
                scriptRunner.Stop();
                scriptRunner = null;
            }
        }
    }
}
