namespace App.Storage
{
    using System;

    /// <summary>
    /// Message appends the code, e.g. "Bad read" with 5 gives "Bad read HR: 5". The code is 0 when
    /// none was passed.
    /// </summary>
    internal sealed class PropertyListException : Exception
    {
        private int m_errorCode;

        public int ErrorCode
        {
            get
            {
                return this.m_errorCode;
            }
        }

        public PropertyListException(string msg) : base(msg)
        {
        }

        public PropertyListException(string msg, int hr) : base(msg)
        {
            this.m_errorCode = hr;
        }

        public override string Message
        {
            get
            {
                return string.Format("{0} HR: {1}", base.Message, this.ErrorCode);
            }
        }
    }
}
