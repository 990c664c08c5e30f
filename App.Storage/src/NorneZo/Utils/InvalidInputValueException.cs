/*
 * Exception that reports an invalid input value together with the form control that held it, so a
 * handler can locate that control.
 */
using System;
using System.Windows.Forms;

namespace NorneZo.Utils
{
    [Serializable]
    internal class InvalidInputValueException : Exception
    {
        private Control targetControl;

        public InvalidInputValueException(string message, Control control) : base(message)
        {
            this.TargetControl = control;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public Control TargetControl
        {
            get
            {
                return this.targetControl;
            }

            private set
            {
                this.targetControl = value;
            }
        }
    }
}
