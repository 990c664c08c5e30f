// Stand-in for the PLC communication library's codes (namespaces PlcComm and NorneZo.SwCom).
namespace PlcComm
{
    public enum PlcCommErrorCode
    {
        None = 0,
        Unknown = 1,
        InvalidParamsOrAddress = 2,
        DeviceWriteProtected = 3,
    }

    /// <summary>
    /// What a PLC session tells its owner.
    /// </summary>
    public enum PlcCommNotifyCode
    {
        Error = 0,
        Disconnected = 1,
    }

    public static class PlcComm
    {
        /// <summary>
        /// The code's own name serves as its text.
        /// </summary>
        public static string GetErrorText(PlcCommErrorCode code)
        {
            return code.ToString();
        }
    }
}

namespace NorneZo.SwCom
{
    public enum SwComNotifyCode
    {
        Info = 0,
        Warning = 1,
    }
}
