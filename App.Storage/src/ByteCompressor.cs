/*
 * Declares an empty internal static class alongside a System.IO.Compression import.
 */
using System.IO.Compression;

namespace App.Storage
{
    internal static class ByteCompressor
    {
    }
}
