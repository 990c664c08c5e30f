using System;

namespace App.Storage
{
    internal sealed class OperationResult
    {
        private int code;

        private string message;

        private string description;

        private string details;

        private Exception error;

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public string Description
        {
            set
            {
                description = value;
            }
        }

        public string Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
            }
        }

        public Exception Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }

        /// <summary>
        /// Maps a resolver's CandidateSet to a result. Zero means nothing was found and gives the
        /// shared Ok instance. Values 1 to 3 each build a new result. Any other value throws.
        /// </summary>
        public static OperationResult FromSource(Observable observable, CandidateSet candidates)
        {
            // The shared Ok instance is returned here, so callers must not change its Message or
            // Details. The same edit would show up for every other user of ResultCatalog.Ok.
            if ((int)candidates == 0)
            {
                return ResultCatalog.Ok;
            }
            OperationResult result;
            switch ((int)candidates - 1)
            {
                case 0:
                    result = ResultFactory.Create(ResourceTables.GetIntAt(13));
                    break;
                case 1:
                    result = ResultFactory.Create(ResourceTables.GetIntAt(140));
                    break;
                case 2:
                    result = ResultFactory.Create(ResourceTables.GetIntAt(79));
                    break;
                default:
                    throw new InvalidOperationException(StringResolver.Resolve(ConstantsHelper.Lookup(36158), ResourceTables.GetIntAt(1232)));
            }
            // Only the newly built results reach these writes. Message and details come from the
            // observable that produced the candidates.
            result.Message = observable.Label;
            result.Details = observable.Name;
            return result;
        }

        public static OperationResult FromError(Exception e)
        {
            // Code 0 is never the success code, so an error-wrapping result always reports not OK
            // from IsOk.
            OperationResult result = ResultFactory.Create(0);
            result.Error = e;
            return result;
        }

        public OperationResult(int code)
        {
            this.code = code;
        }

        public ErrorInfo BuildReport()
        {
            string text = Message;
            // A missing message becomes empty text, so ErrorInfo never gets a null message.
            if (text == null)
            {
                text = string.Empty;
            }
            ErrorInfo info = new ErrorInfo(text, description ?? null);
            info.Details = Details;
            return info;
        }

        /// <summary>
        /// Only code 1 counts as success. ResultCatalog.Ok is the entry created with that code.
        /// </summary>
        internal bool IsOk()
        {
            return code == 1;
        }

        /// <summary>
        /// An exception passed in takes precedence over the stored Error. When neither is present,
        /// the created exception has a null inner exception.
        /// </summary>
        public Exception Unwrap(Exception e = null)
        {
            if (e != null)
            {
                return new CodedException(BuildReport().Message, e);
            }
            if (Error != null)
            {
                return new CodedException(BuildReport().Message, Error);
            }
            return new CodedException(BuildReport().Message, e);
        }

        /// <summary>
        /// The code is shifted by a table offset, and offsets 0 to 11 each map to one ErrorCode.
        /// Anything outside that range, including codes below the offset, maps to 0.
        /// </summary>
        private ErrorCode ToErrorCode()
        {
            switch (code - ResourceTables.GetIntAt(4))
            {
                case 0:
                    return (ErrorCode)ResourceTables.GetIntAt(13);
                case 1:
                    return (ErrorCode)ResourceTables.GetIntAt(5);
                case 2:
                    return (ErrorCode)ResourceTables.GetIntAt(14);
                case 3:
                    return (ErrorCode)ResourceTables.GetIntAt(52);
                case 4:
                    return (ErrorCode)ResourceTables.GetIntAt(42);
                case 5:
                    return (ErrorCode)ResourceTables.GetIntAt(140);
                case 6:
                    return (ErrorCode)ResourceTables.GetIntAt(59);
                case 7:
                    return (ErrorCode)ResourceTables.GetIntAt(4);
                case 10:
                    return (ErrorCode)ResourceTables.GetIntAt(79);
                case 8:
                    return (ErrorCode)ResourceTables.GetIntAt(6);
                case 9:
                    return (ErrorCode)ResourceTables.GetIntAt(39);
                case 11:
                    return (ErrorCode)1;
                default:
                    return (ErrorCode)0;
            }
        }
    }
}
