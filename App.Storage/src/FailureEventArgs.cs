/*
 * Event data pairing a ConfigEntry with an Exception, both fixed at construction and readable only
 * through getters.
 */
using System;
using System.Windows.Forms;

namespace App.Storage
{
    class FailureEventArgs : EventArgs
    {
        #region Eventi
        private readonly ConfigEntry context;
        private readonly Exception error;

        public ConfigEntry Context
        {
            get { return context; }
        }
        public Exception Error
        {
            get { return error; }
        }
        #endregion

        /// <summary>
        /// Neither argument is checked, so either property can return null.
        /// </summary>
        public FailureEventArgs(ConfigEntry context, Exception error)
        {
            this.context = context;
            this.error = error;
        }
    }
}
