/*
 * Maps each ErrorCode to a message string and builds formatted messages from a key. Every text is
 * produced at call time by passing a ConstantsHelper.occ value and a ResourceTables.GetIntAt entry
 * to StringResolver.tuz, so no message literal appears here. DescribeCode switches on the code,
 * while FormatMessage compares the key with two resolved strings, picks the matching format and
 * fills it with string.Format. Neither method keeps state, so calls need no particular order.
 */
namespace App.Storage
{
    internal static class ErrorMessages
    {
        /// <summary>
        /// Unknown, and any integer cast to ErrorCode that matches no case, falls through to the
        /// default and yields string.Empty rather than throwing.
        /// </summary>
        public static string DescribeCode(ErrorCode code)
        {
            switch (code)
            {
                case ErrorCode.Success:
                    return StringResolver.tuz(ConstantsHelper.occ(47751), ResourceTables.GetIntAt(1194));
                case ErrorCode.InvalidArgument:
                    return StringResolver.tuz(ConstantsHelper.occ(47800), ResourceTables.GetIntAt(1195));
                case ErrorCode.FileNotFound:
                    return StringResolver.tuz(ConstantsHelper.occ(47864), ResourceTables.GetIntAt(1196));
                case ErrorCode.AccessDenied:
                    return StringResolver.tuz(ConstantsHelper.occ(47918), ResourceTables.GetIntAt(1197));
                case ErrorCode.VersionMismatch:
                    return StringResolver.tuz(ConstantsHelper.occ(47959), ResourceTables.GetIntAt(1198));
                case ErrorCode.InvalidFormat:
                    return StringResolver.tuz(ConstantsHelper.occ(48023), ResourceTables.GetIntAt(1199));
                case ErrorCode.AlreadyExists:
                    return StringResolver.tuz(ConstantsHelper.occ(48089), ResourceTables.GetIntAt(1200));
                case ErrorCode.NotFound:
                    return StringResolver.tuz(ConstantsHelper.occ(48171), ResourceTables.GetIntAt(1201));
                case ErrorCode.Timeout:
                    return StringResolver.tuz(ConstantsHelper.occ(44949), ResourceTables.GetIntAt(1082));
                case ErrorCode.NetworkError:
                    return StringResolver.tuz(ConstantsHelper.occ(48208), ResourceTables.GetIntAt(1202));
                case ErrorCode.CorruptedData:
                    return StringResolver.tuz(ConstantsHelper.occ(48309), ResourceTables.GetIntAt(1203));
                case ErrorCode.DependencyMissing:
                    return StringResolver.tuz(ConstantsHelper.occ(48391), ResourceTables.GetIntAt(1204));
                case ErrorCode.NotSupported:
                    return StringResolver.tuz(ConstantsHelper.occ(48465), ResourceTables.GetIntAt(1205));
                case ErrorCode.OperationCanceled:
                    return StringResolver.tuz(ConstantsHelper.occ(48530), ResourceTables.GetIntAt(253));
                case ErrorCode.Unknown:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Keys are compared with string ==, which is ordinal and case-sensitive. Both candidate
        /// keys are resolved again on every call rather than cached.
        /// </summary>
        public static string FormatMessage(string key, params object[] args)
        {
            string format = null;

            if (key == StringResolver.tuz(ConstantsHelper.occ(7994), ResourceTables.GetIntAt(261)))
                format = StringResolver.tuz(ConstantsHelper.occ(48651), ResourceTables.GetIntAt(1206));
            else if (key == StringResolver.tuz(ConstantsHelper.occ(8057), ResourceTables.GetIntAt(262)))
                format = StringResolver.tuz(ConstantsHelper.occ(49004), ResourceTables.GetIntAt(1207));

            // A null format means the key matched neither candidate, so args are ignored and an
            // empty string comes back.
            if (format == null)
                return string.Empty;

            // string.Format throws FormatException when the format refers to an index past args,
            // for example "{1}" with one argument. It throws ArgumentNullException when args
            // itself is passed as null.
            return string.Format(format, args);
        }
    }

    /// <summary>
    /// Result of an operation, as DescribeCode describes it.
    /// </summary>
    internal enum ErrorCode
    {
        /// <summary>
        /// Later members take consecutive values from 0, so InvalidArgument is 1, Timeout is 8 and
        /// Unknown is 14.
        /// </summary>
        Success = 0,
        InvalidArgument,
        FileNotFound,
        AccessDenied,
        VersionMismatch,
        InvalidFormat,
        AlreadyExists,
        NotFound,
        Timeout,
        NetworkError,
        CorruptedData,
        DependencyMissing,
        NotSupported,
        OperationCanceled,
        Unknown,
    }
}
