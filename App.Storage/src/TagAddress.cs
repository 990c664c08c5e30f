using NorneZo.Data;

namespace App.Storage
{
    // Other names of TagData's address and size rules.
    internal static class TagAddress
    {
        public static int GetBitAddress(int start, int index, int step) { return TagData.ComputeAddressOffset(start, index, step); }
    }

    internal static class BitAddressHelper
    {
        public static int GetAddress(int start, int index, int step) { return TagData.ComputeAddressOffset(start, index, step); }
    }

    internal static class WordCountCalculator
    {
        public static int GetWordCount(TagDataType type) { return TagData.GetTypeCategory(type); }
    }
}
