// Stand-in for the PLC SDK's result codes and data types (SwPlcComSdk.SwPlcCode, SwPlcComSdk.SwPlcDataType).
namespace SwPlcComSdk
{
    /// <summary>
    /// Result of a driver call; 0 is success. The program reaches the numbered codes only through
    /// ResourceTables (a base plus an offset), whose values are hidden: these members stand at the
    /// placeholder table's values (each index its own number), not at the SDK's.
    /// </summary>
    public enum SwPlcCode
    {
        OK = 0,
        Code8 = 8, Code9, Code10,
        Code12 = 12, Code13, Code14, Code15, Code16, Code17, Code18, Code19, Code20,
        Code21, Code22, Code23, Code24, Code25, Code26, Code27, Code28,
        // The last of the block at base 12; the named codes above it have their own texts.
        ERR_SET_INVALID_VALUE = 29,
        ERR_FEATURE_APP_EXIT_NEEDED,
        ERR_FEATURE_DRIVERSET_EXIT_NEEDED,
        ERR_FEATURE_OTHERSET_EXIT_NEEDED,
        ERR_NETWORK_RECONNECTED_BY_NEW_CHANGED,
        ERR_DRIVER_COMM_TEST_NOT_YET,
        ERR_DRIVER_COMM_TEST_PLC_TYPE_IS_MISMATCHED,
        ERR_DRIVER_COMM_TEST_ETHERNET_IP_ADDRESS_IS_ALREADY_USED,
        ERR_DRIVER_COMM_TEST_NAME_IS_MISMATCHED,
    }

    /// <summary>
    /// Element type of a tag; the program casts NorneZo.Data.TagDataType to it, so the values line up.
    /// </summary>
    public enum SwPlcDataType
    {
        SINT8 = 0,
        UINT8 = 1,
        SINT16 = 2,
        UINT16 = 3,
        INT32 = 4,
        UINT32 = 5,
        INT64 = 6,
        UINT64 = 7,
        FLOAT = 8,
        DOUBLE = 9,
    }
}
