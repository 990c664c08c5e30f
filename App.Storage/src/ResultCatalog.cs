namespace App.Storage
{
    /// <summary>
    /// Shared, process-wide result instances created once by the static constructor. Every caller
    /// holds the same object, so none of them may be modified.
    /// </summary>
    internal sealed class ResultCatalog
    {
        public static OperationResult Ok;

        public static OperationResult Failed;

        public static OperationResult Invalid;

        public static OperationResult Denied;

        public static OperationResult NotFound;

        public static OperationResult Timeout;

        public static OperationResult Conflict;

        public static OperationResult Unsupported;

        public static OperationResult Cancelled;

        public static OperationResult Unknown;

        /// <summary>
        /// Throws with no inner exception when the check rejects the given result.
        /// </summary>
        public static void Require(OperationResult e)
        {
            if (!e.IsOk())
            {
                throw e.Unwrap(null);
            }
        }

        static ResultCatalog()
        {
            // Ok must keep code 1 so that IsOk recognises it.
            Ok = ResultFactory.Create(1);
            NotFound = ResultFactory.Create(ResourceTables.GetIntAt(42));
            Cancelled = ResultFactory.Create(ResourceTables.GetIntAt(39));
            Denied = ResultFactory.Create(ResourceTables.GetIntAt(5));
            Unsupported = ResultFactory.Create(ResourceTables.GetIntAt(52));
            Failed = ResultFactory.Create(ResourceTables.GetIntAt(4));
            Conflict = ResultFactory.Create(ResourceTables.GetIntAt(59));
            Timeout = ResultFactory.Create(ResourceTables.GetIntAt(6));
            Invalid = ResultFactory.Create(ResourceTables.GetIntAt(14));
            Unknown = ResultFactory.Create(ResourceTables.GetIntAt(182));
        }
    }
}
