using System;
using App.Storage.LicenseTexts;

namespace App.Storage
{
    /// <summary>
    /// A refused licence call: either an argument error or a failed check result.
    /// </summary>
    internal sealed class CommonException : CodedException
    {
        public CommonException(string message, Errors error) : base(message)
        {
            Error = error;
        }

        public CommonException(OperationResult result, Exception innerException) : base(result.BuildReport().Message, innerException ?? result.Error)
        {
            Result = result;
        }

        public Errors Error { get; }

        public OperationResult Result { get; }
    }
}
