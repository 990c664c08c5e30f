/*
 * Static helpers for a storage layer: turning bytes into text, byte-order-reversing reads and
 * writes, XOR masking, pattern matching, hashing text to a Guid, reading values from XML elements,
 * and building property lists that describe an exception, an assembly or a process. The class
 * keeps no state, so methods can be called in any order. Numeric constants come from
 * ResourceTables.GetIntAt, and message, key and format strings come from StringResolver.Resolve
 * over ConstantsHelper.Get. ReadExactBytes and WriteBytes mirror each other, so bytes written by
 * one come back in their original order through the other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace App.Storage
{
    internal static class DataHelpers
    {
        /// <summary>
        /// A null array gives an empty string rather than an exception. The output array is sized
        /// from the input length times a table value and filled by a running position.
        /// </summary>
        internal static string EncodeBase32(byte[] data, bool lowerCase)
        {
            if (data == null)
            {
                return string.Empty;
            }
            char[] chars = new char[data.Length * ResourceTables.GetIntAt(4)];
            int position = ResourceTables.GetIntAt(0);
            for (int index = ResourceTables.GetIntAt(0); index < data.Length; index += ResourceTables.GetIntAt(1))
            {
                byte value = data[index];
                // Each byte writes two characters: one from the byte shifted right by a table
                // amount, one from the byte masked by another table value, each mapped through
                // ToHexChar.
                chars[position++] = DataHelpers.ToHexChar(value >> ResourceTables.GetIntAt(5), lowerCase);
                chars[position++] = DataHelpers.ToHexChar(value & ResourceTables.GetIntAt(74), lowerCase);
            }
            return new string(chars);
        }

        private static char ToHexChar(int value, bool lowerCase)
        {
            // Values inside the first table range map to characters by a fixed offset; all other
            // values are first rebased by one table value, then offset from one of two bases
            // chosen by lowerCase.
            if (ResourceTables.GetIntAt(0) <= value && value <= ResourceTables.GetIntAt(59))
            {
                return (char)(value + ResourceTables.GetIntAt(43));
            }
            int offset = value - ResourceTables.GetIntAt(52);
            return (char)(offset + (lowerCase ? ResourceTables.GetIntAt(131) : ResourceTables.GetIntAt(55)));
        }

        public static byte[] ReadExactBytes(BinaryReader reader, int count)
        {
            // BinaryReader.ReadBytes returns a shorter array at end of stream instead of throwing,
            // so the length check turns a short read into EndOfStreamException.
            byte[] buffer = reader.ReadBytes(count);
            if (buffer.Length != count)
            {
                throw new EndOfStreamException(StringResolver.Resolve(ConstantsHelper.Get(22020), ResourceTables.GetIntAt(1019)));
            }
            // The reversal undoes the one WriteBytes applies, restoring the caller's byte order.
            Array.Reverse(buffer);
            return buffer;
        }

        public static void WriteBytes(BinaryWriter writer, byte[] data)
        {
            // The transform runs on the value from data.Clone(), not on data itself.
            byte[] copy = (byte[])data.Clone();
            Array.Reverse(copy);
            writer.Write(copy);
        }

        public static void XorInPlace(byte[] data, byte[] key, int offset, int count)
        {
            // The key repeats across the range: with a key of length 3, the byte at offset + 4 is
            // XORed with key[1]. An empty key makes the modulo throw DivideByZeroException once
            // count is positive, and offset + count past the array end throws
            // IndexOutOfRangeException partway through, leaving earlier bytes already changed.
            int keyLength = key.Length;
            for (int index = ResourceTables.GetIntAt(0); index < count; index += ResourceTables.GetIntAt(1))
            {
                data[index + offset] ^= key[index % keyLength];
            }
        }

        /// <summary>
        /// The buffer is filled by a new ByteSink.
        /// </summary>
        public static byte[] CreateRandomBytes(int length)
        {
            byte[] buffer = new byte[length];
            new ByteSink().GetBytes(buffer);
            return buffer;
        }

        public static bool IsNullOrEmptyBytes(byte[] data)
        {
            if (data == null)
            {
                return true;
            }
            // A non-null array counts as empty only when its length equals the table value it is
            // compared with; IsNullOrEmptyArray applies the same rule to arrays of any element
            // type.
            return data.Length == ResourceTables.GetIntAt(0);
        }

        public static bool IsNullOrEmptyArray<T0>(this T0[] items)
        {
            if (items == null)
            {
                return true;
            }
            return items.Length == ResourceTables.GetIntAt(0);
        }

        public static bool ContainsMatch(List<string> patterns, string value, StringComparison comparison)
        {
            // No patterns means no filter, so every value matches.
            if (patterns == null || patterns.Count == 0)
            {
                return true;
            }
            List<string>.Enumerator enumerator = patterns.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    string pattern = enumerator.Current;
                    Regex regex = null;
                    // Regex.Escape changes only text containing regex metacharacters, so a pattern
                    // such as "*.log" is compiled, while "abc" escapes to itself and is checked by
                    // equality alone.
                    if (Regex.Escape(pattern) != pattern)
                    {
                        // The regex options depend on whether the comparison equals a table value;
                        // the regex is rebuilt for each pattern on every call.
                        if ((int)comparison == ResourceTables.GetIntAt(5))
                        {
                            regex = new Regex(pattern);
                        }
                        else
                        {
                            regex = new Regex(pattern, (RegexOptions)ResourceTables.GetIntAt(1));
                        }
                    }
                    // Equality under the caller's comparison is tried before the regex, so a
                    // pattern also matches its own literal text even when that text would not
                    // match as a regex.
                    if (string.Equals(pattern, value, comparison))
                    {
                        return true;
                    }
                    if (regex != null && regex.IsMatch(value))
                    {
                        return true;
                    }
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            return false;
        }

        public static Guid ToGuid(string text)
        {
            // The hasher is seeded with the string's hash code and then fed the UTF-8 bytes, so
            // the Guid depends on both. A null text throws.
            Hash128Hasher hasher = new Hash128Hasher(text.GetHashCode());
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            hasher.ComputeHash(bytes, ResourceTables.GetIntAt(0), bytes.Length);
            return hasher.ToGuid();
        }

        public static bool IsWellFormedText(string text)
        {
            if (text == null)
            {
                return true;
            }
            for (int index = ResourceTables.GetIntAt(0); index < text.Length; index += ResourceTables.GetIntAt(1))
            {
                // XmlConvert.IsXmlChar rejects each half of a surrogate pair, so text containing
                // characters outside the Basic Multilingual Plane is reported as not well formed.
                if (!XmlConvert.IsXmlChar(text[index]))
                {
                    return false;
                }
            }
            return true;
        }

        public static string Truncate(string text, int maxLength)
        {
            if (text == null)
            {
                return null;
            }
            // Trimming happens before the length test, so surrounding whitespace never counts
            // against maxLength.
            text = text.Trim();
            if (text.Length > maxLength)
            {
                // The resolved suffix is appended after the cut, so a truncated result is longer
                // than maxLength.
                text = string.Concat(text.Substring(ResourceTables.GetIntAt(0), maxLength), StringResolver.Resolve(ConstantsHelper.Get(22084), ResourceTables.GetIntAt(1020)));
            }
            return text;
        }

        public static string NormalizeName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            // Names that already begin in lower case are returned unchanged, as are names whose
            // next character is upper case, so acronym-style names keep their case.
            if (char.IsLower(name, ResourceTables.GetIntAt(0)))
            {
                return name;
            }
            if (name.Length > ResourceTables.GetIntAt(1) && char.IsUpper(name, ResourceTables.GetIntAt(1)))
            {
                return name;
            }
            char first = char.ToLowerInvariant(name[ResourceTables.GetIntAt(0)]);
            return string.Concat(first.ToString(), name.Substring(ResourceTables.GetIntAt(1)));
        }

        internal static object CreateInstance(Type type)
        {
            // Passing null arguments makes Activator use the parameterless constructor.
            return Activator.CreateInstance(type, null);
        }

        internal static object CreateInstanceWithArgs(Type type, object[] args)
        {
            if (type == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(7961), ResourceTables.GetIntAt(255)));
            }
            // Activator picks the constructor whose parameters fit args.
            return Activator.CreateInstance(type, args);
        }

        internal static Attribute GetCustomAttribute(Type type, Type attributeType, bool inherit = false)
        {
            return Attribute.GetCustomAttribute(type, attributeType, inherit);
        }

        internal static byte[] GetTypeHash(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(7961), ResourceTables.GetIntAt(255)));
            }
            // Guid.ToByteArray always yields 16 bytes.
            return type.GUID.ToByteArray();
        }

        internal static byte[] GetAssemblyKey(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(ConstantsHelper.Get(17347), ResourceTables.GetIntAt(862)));
            }
            byte[] key = assembly.GetName().GetPublicKey();
            // A key of any other length, or none at all, returns null, so callers can use null to
            // mean no usable key.
            if (DataHelpers.HasKeyLength(key))
            {
                return key;
            }
            return null;
        }

        private static bool HasKeyLength(byte[] data)
        {
            if (data == null)
            {
                return false;
            }
            return data.Length == ResourceTables.GetIntAt(110);
        }

        public static string GetElementValue(this XElement element, string name)
        {
            // XName.Get accepts a plain local name or the {namespace}local form; only the first
            // matching child is read, and a missing child gives null.
            XElement child = element.Element(XName.Get(name));
            if (child != null)
            {
                return child.Value;
            }
            return null;
        }

        public static byte[] GetElementBytes(this XElement element, string name)
        {
            XElement child = element.Element(XName.Get(name));
            if (child != null)
            {
                // Content that is not valid Base64 throws FormatException; an element with no
                // content gives an empty array.
                return child.GetBase64Content();
            }
            return null;
        }

        public static byte[] GetBase64Content(this XElement element)
        {
            string content = element.Value;
            if (content != null)
            {
                return Convert.FromBase64String(content);
            }
            return null;
        }

        public static string GetAttributeValue(this XElement element, string name)
        {
            XAttribute attribute = element.Attribute(XName.Get(name));
            if (attribute != null)
            {
                return attribute.Value;
            }
            return null;
        }

        public static DateTime? GetAttributeDate(this XElement element, string name)
        {
            XAttribute attribute = element.Attribute(XName.Get(name));
            // Any parse failure is caught and turned into null, the same result as a missing
            // attribute. Parsing uses the current culture because the provider is null.
            try
            {
                if (attribute != null)
                {
                    return DateTime.Parse(attribute.Value, null, (DateTimeStyles)ResourceTables.GetIntAt(69));
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static string FormatDate(DateTime date)
        {
            // The invariant culture keeps the output identical whatever the machine's regional
            // settings.
            return date.ToString(StringResolver.Resolve(ConstantsHelper.Get(19789), ResourceTables.GetIntAt(831)), CultureInfo.InvariantCulture);
        }

        public static PropertyList BuildErrorReport(Exception exception, bool includeInnerExceptions = true, bool includeStackTrace = true)
        {
            PropertyList report = new PropertyList();
            report.AddPair(StringResolver.Resolve(ConstantsHelper.Get(7961), ResourceTables.GetIntAt(255)), exception.GetType().FullName);
            report.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22110), ResourceTables.GetIntAt(1021)), exception.Message);
            report.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22123), ResourceTables.GetIntAt(1022)), exception.Message);
            if (includeStackTrace)
            {
                // The stack trace is stored as an array of lines, with empty entries from CR/LF
                // pairs dropped; a missing trace is stored as null.
                report.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22129), ResourceTables.GetIntAt(1023)), exception.StackTrace == null ? null : exception.StackTrace.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            // The inner-exception key is added only when inner exceptions are wanted and one
            // exists.
            if (!includeInnerExceptions || exception.InnerException == null)
            {
                return report;
            }
            List<Node> innerReports = new List<Node>();
            Exception inner = exception.InnerException;
            while (inner != null)
            {
                // Each inner report is built with includeInnerExceptions false, so the chain is
                // walked here by the loop instead of by recursion, and the array lists inner
                // exceptions from the outermost down.
                innerReports.Add(DataHelpers.BuildErrorReport(inner, false, true));
                inner = inner.InnerException;
            }
            report.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22166), ResourceTables.GetIntAt(1024)), innerReports.ToArray());
            return report;
        }

        /// <summary>
        /// Empty text gives null, not an empty array. The text is split at a single
        /// separator.
        /// </summary>
        private static string[] SplitLines(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return text.Split(new[] { StringResolver.Resolve(ConstantsHelper.Get(22212), ResourceTables.GetIntAt(1025)) }, (StringSplitOptions)ResourceTables.GetIntAt(1));
        }

        public static PropertyList BuildAssemblyInfo(Assembly assembly)
        {
            PropertyList info = new PropertyList();
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22237), ResourceTables.GetIntAt(1026)), assembly.FullName);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22244), ResourceTables.GetIntAt(1027)), (object)assembly.GetName().Version);
            // Assemblies loaded from memory have an empty Location, so they skip the file version
            // lookup.
            if (!string.IsNullOrEmpty(assembly.Location))
            {
                try
                {
                    // A failure while reading the file version is swallowed, leaving only that
                    // entry out of the list.
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                    info.AddString(StringResolver.Resolve(ConstantsHelper.Get(22270), ResourceTables.GetIntAt(1028)), versionInfo.FileVersion);
                }
                catch (Exception)
                {
                }
            }
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22296), ResourceTables.GetIntAt(1029)), (object)assembly.CodeBase);
            return info;
        }

        public static PropertyList BuildProcessInfo(Process process)
        {
            PropertyList info = new PropertyList();
            // No exceptions are caught here, so any property the process cannot supply, for
            // example after it has exited, makes the whole call throw.
            info.AddString(StringResolver.Resolve(ConstantsHelper.Get(32017), ResourceTables.GetIntAt(621)), process.ProcessName);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22327), ResourceTables.GetIntAt(1030)), (object)process.Id);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22383), ResourceTables.GetIntAt(1031)), (object)process.StartTime);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22427), ResourceTables.GetIntAt(1032)), (object)process.WorkingSet64);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22456), ResourceTables.GetIntAt(1033)), (object)process.PeakWorkingSet64);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(22509), ResourceTables.GetIntAt(526)), (object)process.PrivateMemorySize64);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(43011), ResourceTables.GetIntAt(1034)), (object)process.VirtualMemorySize64);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(43077), ResourceTables.GetIntAt(1035)), (object)process.TotalProcessorTime);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(43121), ResourceTables.GetIntAt(1036)), (object)process.UserProcessorTime);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(43185), ResourceTables.GetIntAt(1037)), (object)process.HandleCount);
            info.AddPair(StringResolver.Resolve(ConstantsHelper.Get(43262), ResourceTables.GetIntAt(1038)), (object)process.Threads.Count);
            return info;
        }
    }
}
