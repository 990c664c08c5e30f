namespace NorneZo.Data
{
    /// <summary>
    /// Data type of a tag. The values are those of SwPlcComSdk.SwPlcDataType (SINT8 = 0 ...
    /// DOUBLE = 9), since TagRepository.ToPlcTags casts one to the other; String travels as
    /// single signed bytes. Boolean and Default have no driver type.
    /// </summary>
    internal enum TagDataType
    {
        String = 0,
        Byte = 1,
        Int16 = 2,
        UInt16 = 3,
        Int32 = 4,
        UInt32 = 5,
        Int64 = 6,
        UInt64 = 7,
        Float = 8,
        Double = 9,
        Boolean = 10,
        Default = 11,
    }

    /// <summary>
    /// How a tag's value is shown and entered.
    /// </summary>
    internal enum TagDataDisplayFormat
    {
        Decimal = 0,
        HexadecimalReadable = 1,
    }
}
