using System;

namespace App.Storage
{
    internal partial class TagEditorControl : DevExpress.XtraEditors.XtraUserControl, IGridContainer
    {
        /// <summary>
        /// Starting needs a valid tag list; stopping is always allowed.
        /// </summary>
        private bool CanStartSession()
        {
            return !actionButton.Checked || ValidateSyntax();
        }

        /// <summary>
        /// Starting also needs the driver's settings and the server's.
        /// </summary>
        private bool CheckTarget()
        {
            return !actionButton.Checked || (ValidateSemantics() && ValidateReferences());
        }

        /// <summary>
        /// The PLC session's errors, a lost connection among them, go to the log panel with their
        /// message.
        /// </summary>
        private void OnCodeSourceNotified(object state)
        {
            NotifyMessage2 message = (NotifyMessage2)state;
            AppendLogEntry(Convert.ToString(message.Arg1));
        }
    }
}
