namespace App.Storage
{
    /// <summary>
    /// One failure of a licence check, as OperationResult.BuildReport gives it.
    /// </summary>
    internal sealed class ErrorInfo
    {
        public ErrorInfo(string message, string description)
        {
            Message = message;
            Description = description;
        }

        public string Message { get; }

        public string Description { get; }

        public string Details { get; set; }
    }
}
