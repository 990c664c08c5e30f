using System;
using System.Collections;
using System.Threading;

namespace App.Storage
{
    internal partial class TagEditorControl : DevExpress.XtraEditors.XtraUserControl, IGridContainer
    {
        /// <summary>
        /// The script file is the one the search box names, the same path the external editor
        /// receives.
        /// </summary>
        public string ScriptName
        {
            get { return searchBox.Text; }
        }

        public IEnumerable Tags
        {
            get { return tagSource.Tags; }
        }

        public TagSession2 Session
        {
            get { return plcSession; }
        }

        /// <summary>
        /// Messages and warnings of the script host, compile errors among them, go to the log panel.
        /// </summary>
        public void __NotifyScript(ScriptMessage message)
        {
            AppendLogEntry(Convert.ToString(message.Data));
        }

        /// <summary>
        /// The script button runs the script while it is checked. It is enabled only while the PLC
        /// session runs, and ToggleSession unchecks it before that session stops. Work is done
        /// only when the state differs from isScriptRunning, so a repeated call does nothing.
        /// </summary>
        private void RunScript(object sender, EventArgs e)
        {
            bool running = scriptButton.Checked;
            if (running == isScriptRunning)
            {
                return;
            }

            isScriptRunning = running;

            if (running)
            {
                try
                {
                    scriptRunner = new ScriptRunner(this);
                    scriptRunner.Start(ThreadPriority.Normal);
                }
                catch (Exception ex)
                {
                    // An unreadable script file: the button goes back up and the reason is logged.
                    AppendLogEntry(ex.Message);
                    scriptRunner = null;
                    isScriptRunning = false;
                    scriptButton.Checked = false;
                }
            }
            else if (scriptRunner != null)
            {
                scriptRunner.Stop();
                scriptRunner = null;
            }

            UpdateStatusLabel();
        }
    }
}
