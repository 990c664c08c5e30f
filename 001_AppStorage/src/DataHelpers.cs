using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace App.Storage
{
    /// <summary>
    /// Helpers here return null or a fallback for missing input where noted. Unlike that, the typed
    /// lookups throw on a null argument.
    /// </summary>
    internal static class DataHelpers
    {
        /// <summary>
        /// Null data gives an empty string. Each byte becomes two characters: first from the
        /// shifted value, then from the masked value. The buffer size factor has to cover both.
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
                chars[position++] = HexCharSource.ToChar(value >> ResourceTables.GetIntAt(5), lowerCase);
                chars[position++] = HexCharSource.ToChar(value & ResourceTables.GetIntAt(74), lowerCase);
            }
            return CharArrayText.Create(chars);
        }

        /// <summary>
        /// Values in the lower range are offset by one fixed base. Other values are rebased, then
        /// offset by one of two bases chosen by lowerCase.
        /// </summary>
        internal static char ToHexChar(int value, bool lowerCase)
        {
            if (ResourceTables.GetIntAt(0) <= value && value <= ResourceTables.GetIntAt(59))
            {
                return (char)(value + ResourceTables.GetIntAt(43));
            }
            int offset = value - ResourceTables.GetIntAt(52);
            return (char)(offset + (lowerCase ? ResourceTables.GetIntAt(131) : ResourceTables.GetIntAt(55)));
        }

        /// <summary>
        /// Throws as soon as fewer than count bytes come back. A short read is therefore never
        /// passed to ByteArrayTransform.
        /// </summary>
        public static byte[] ReadExactBytes(BinaryReader reader, int count)
        {
            byte[] buffer = InstanceHolder155.Read(reader, count);
            if (buffer.Length != count)
            {
                throw StreamErrorFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(22020), ResourceTables.GetIntAt(1019)));
            }
            // WriteBytes applies this same transform before writing, so reads and writes have to
            // stay in step.
            ByteArrayTransform.Apply(buffer);
            return buffer;
        }

        public static void WriteBytes(BinaryWriter writer, byte[] data)
        {
            // The transform runs on the value from ArrayCloner.Clone, not on data itself.
            byte[] copy = (byte[])ArrayCloner.Clone(data);
            ByteArrayTransform.Apply(copy);
            InstanceHolder163.Write(writer, copy);
        }

        /// <summary>
        /// The key repeats cyclically through index % keyLength. With a 4-byte key, positions 4
        /// apart use the same key byte. Applying the same key twice restores the data. An empty key
        /// throws DivideByZeroException once the loop runs. offset + count past the end of data
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static void XorInPlace(byte[] data, byte[] key, int offset, int count)
        {
            int keyLength = key.Length;
            for (int index = ResourceTables.GetIntAt(0); index < count; index += ResourceTables.GetIntAt(1))
            {
                data[index + offset] ^= key[index % keyLength];
            }
        }

        /// <summary>
        /// The buffer is filled by ByteSinkWriter from the source returned by
        /// InstanceHolder144.Get.
        /// </summary>
        public static byte[] CreateRandomBytes(int length)
        {
            byte[] buffer = new byte[length];
            ByteSinkWriter.Write(InstanceHolder144.Get(), buffer);
            return buffer;
        }

        public static bool IsNullOrEmptyBytes(byte[] data)
        {
            if (data == null)
            {
                return true;
            }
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

        /// <summary>
        /// A null or empty pattern list counts as a match, so an unset filter lets every value
        /// through.
        /// </summary>
        public static bool ContainsMatch(List<string> patterns, string value, StringComparison comparison)
        {
            if (patterns == null || PropertyCounter.Count(patterns) == 0)
            {
                return true;
            }
            List<string>.Enumerator enumerator = ListEnumeratorSource.GetEnumerator(patterns);
            try
            {
                while (ListEnumeratorStep.MoveNext(ref enumerator))
                {
                    string pattern = ListEnumeratorCurrent.Get(ref enumerator);
                    Regex regex = null;
                    // A Regex is built only for entries that PatternInspector accepts. The
                    // comparison value picks between building with no options and building with
                    // explicit options.
                    if (PatternInspector.IsPattern(pattern))
                    {
                        if ((int)comparison == ResourceTables.GetIntAt(5))
                        {
                            regex = RegexBuilder.Create(pattern);
                        }
                        else
                        {
                            regex = RegexOptionsBuilder.Create(pattern, (RegexOptions)ResourceTables.GetIntAt(1));
                        }
                    }
                    // The direct comparison runs first, so a pattern entry can also match as plain
                    // text.
                    if (SingletonHolder347.AreEqual(pattern, value, comparison))
                    {
                        return true;
                    }
                    if (regex != null && RegexMatcher.IsMatch(regex, value))
                    {
                        return true;
                    }
                }
            }
            finally
            {
                // Disposed in finally because both early returns leave the loop from inside.
                enumerator.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Text is used twice: once to create the hasher, and again as encoded bytes fed into it.
        /// </summary>
        public static Guid ToGuid(string text)
        {
            Hash128Hasher hasher = SingletonHolder037.Create(SingletonHolder005.Create(text));
            byte[] bytes = Encoder.GetBytes(EncodingSource.Get(), text);
            SingletonHolder038.Update(hasher, bytes, ResourceTables.GetIntAt(0), bytes.Length);
            return GuidBuilder.FromHasher(hasher);
        }

        /// <summary>
        /// Null counts as well-formed. The check stops at the first character that IsAllowed
        /// rejects.
        /// </summary>
        public static bool IsWellFormedText(string text)
        {
            if (text == null)
            {
                return true;
            }
            for (int index = ResourceTables.GetIntAt(0); index < LengthOf.Get(text); index += ResourceTables.GetIntAt(1))
            {
                if (!SingletonHolder173.IsAllowed(CharAccessor.GetAt(text, index)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Null stays null. The conversion runs before the length test, so maxLength applies to the
        /// converted text.
        /// </summary>
        public static string Truncate(string text, int maxLength)
        {
            if (text == null)
            {
                return null;
            }
            text = StringCharConverter.Convert(text);
            if (LengthOf.Get(text) > maxLength)
            {
                // A resolved suffix is appended after the slice, so the result length is not
                // bounded by maxLength alone.
                text = NameFormatter.Concat(StringSlicer.Slice(text, ResourceTables.GetIntAt(0), maxLength), StringResolver.Resolve(ConstantsHelper.Get(22084), ResourceTables.GetIntAt(1020)));
            }
            return text;
        }

        /// <summary>
        /// Empty input is returned as is. The name is also returned unchanged when its first
        /// character, or its second one, passes the respective test.
        /// </summary>
        public static string NormalizeName(string name)
        {
            if (BoolConverter.IsEmpty(name))
            {
                return name;
            }
            if (LeadingCharTest.Check(name, ResourceTables.GetIntAt(0)))
            {
                return name;
            }
            // The length test guards the second-character access on one-character names.
            if (LengthOf.Get(name) > ResourceTables.GetIntAt(1) && SecondCharTest.Check(name, ResourceTables.GetIntAt(1)))
            {
                return name;
            }
            // Only the first character is converted. The rest is appended unchanged.
            char first = CharConverter.Convert(CharAccessor.GetAt(name, ResourceTables.GetIntAt(0)));
            return NameFormatter.Concat(CharText.ToText(ref first), ValueSlicer.Slice(name, ResourceTables.GetIntAt(1)));
        }

        internal static object CreateInstance(Type type)
        {
            return InstanceActivator.Create(type, null);
        }

        /// <summary>
        /// A null type throws before activation is attempted.
        /// </summary>
        internal static object CreateInstanceWithArgs(Type type, object[] args)
        {
            if (TypeChecker.AreEqual(type, null))
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(7961), ResourceTables.GetIntAt(255)));
            }
            return InstanceActivatorWithArgs.Create(type, args);
        }

        internal static Attribute GetCustomAttribute(Type type, Type attributeType, bool inherit = false)
        {
            return AttributeLookup.Get(type, attributeType, inherit);
        }

        internal static byte[] GetTypeHash(Type type)
        {
            if (TypeChecker.AreEqual(type, null))
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(7961), ResourceTables.GetIntAt(255)));
            }
            return GuidBytes.Get(TypeResolver.Resolve(type));
        }

        /// <summary>
        /// A key that fails KeyValidator yields null rather than an exception, so callers must
        /// handle null.
        /// </summary>
        internal static byte[] GetAssemblyKey(Assembly assembly)
        {
            if (SingletonHolder229.AreEqual(assembly, null))
            {
                throw ExceptionFactory.Create(StringResolver.Resolve(ConstantsHelper.Get(17347), ResourceTables.GetIntAt(862)));
            }
            byte[] key = PublicKeyReader.Read(AssemblyLocator.GetName(assembly));
            if (KeyValidator.IsValid(key))
            {
                return key;
            }
            return null;
        }

        internal static bool HasKeyLength(byte[] data)
        {
            if (data == null)
            {
                return false;
            }
            return data.Length == ResourceTables.GetIntAt(110);
        }

        /// <summary>
        /// A missing child gives null, which stays distinct from an element whose value is empty.
        /// The same holds for the other XML getters below.
        /// </summary>
        public static string GetElementValue(this XElement element, string name)
        {
            XElement child = XmlElementLookup.Find(element, XmlNameFactory.Create(name));
            if (child != null)
            {
                return XmlElementValue.Get(child);
            }
            return null;
        }

        public static byte[] GetElementBytes(this XElement element, string name)
        {
            XElement child = XmlElementLookup.Find(element, XmlNameFactory.Create(name));
            if (child != null)
            {
                return XmlElementBytes.Get(child);
            }
            return null;
        }

        public static byte[] GetBase64Content(this XElement element)
        {
            string content = XmlElementValue.Get(element);
            if (content != null)
            {
                return InstanceHolder158.Decode(content);
            }
            return null;
        }

        public static string GetAttributeValue(this XElement element, string name)
        {
            XAttribute attribute = XmlAttributeLookup.Find(element, XmlNameFactory.Create(name));
            if (attribute != null)
            {
                return XmlAttributeValue.Get(attribute);
            }
            return null;
        }

        /// <summary>
        /// Every parse failure is swallowed. A malformed attribute and a missing one both give
        /// null.
        /// </summary>
        public static DateTime? GetAttributeDate(this XElement element, string name)
        {
            XAttribute attribute = XmlAttributeLookup.Find(element, XmlNameFactory.Create(name));
            try
            {
                if (attribute != null)
                {
                    return DateParser.Parse(XmlAttributeValue.Get(attribute), null, (DateTimeStyles)ResourceTables.GetIntAt(69));
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static string FormatDate(DateTime date)
        {
            return DateFormatter.Format(date, StringResolver.Resolve(ConstantsHelper.Get(19789), ResourceTables.GetIntAt(831)));
        }

        /// <summary>
        /// Entries are added in a fixed order: type name, message, built message, then the optional
        /// stack trace as lines.
        /// </summary>
        public static PropertyList BuildErrorReport(Exception exception, bool includeInnerExceptions = true, bool includeStackTrace = true)
        {
            PropertyList report = InstanceHolder359.Create();
            InstanceHolder349.Add(report, StringResolver.Resolve(ConstantsHelper.Get(7961), ResourceTables.GetIntAt(255)), TypeNameReader.GetName(ExceptionTypeReader.Read(exception)));
            InstanceHolder349.Add(report, StringResolver.Resolve(ConstantsHelper.Get(22110), ResourceTables.GetIntAt(1021)), ExceptionMessageReader.Read(exception));
            InstanceHolder349.Add(report, StringResolver.Resolve(ConstantsHelper.Get(22123), ResourceTables.GetIntAt(1022)), ExceptionMessageBuilder.Build(exception));
            if (includeStackTrace)
            {
                InstanceHolder349.Add(report, StringResolver.Resolve(ConstantsHelper.Get(22129), ResourceTables.GetIntAt(1023)), LineSplitter.Split(StackTraceReader.Read(exception)));
            }
            // With no inner exception the inner-report entry is left out entirely, not added as an
            // empty array.
            if (!includeInnerExceptions || InnerExceptionReader.Read(exception) == null)
            {
                return report;
            }
            List<Node> innerReports = InstanceHolder402.Create();
            Exception inner = InnerExceptionReader.Read(exception);
            // The chain is flattened into one list, from the direct inner exception to the
            // deepest. Each entry is built with false as its first flag.
            while (inner != null)
            {
                InstanceHolder406.Add(innerReports, InstanceHolder355.Build(inner, false, true));
                inner = InnerExceptionReader.Read(inner);
            }
            InstanceHolder349.Add(report, StringResolver.Resolve(ConstantsHelper.Get(22166), ResourceTables.GetIntAt(1024)), NodeListConverter.ToArray(innerReports));
            return report;
        }

        /// <summary>
        /// Empty text gives null, not an empty array. The separator passes through Escaper.Wrap
        /// before splitting.
        /// </summary>
        private static string[] SplitLines(string text)
        {
            if (BoolConverter.IsEmpty(text))
            {
                return null;
            }
            return TextSplitter.Split(text, Escaper.Wrap(StringResolver.Resolve(ConstantsHelper.Get(22212), ResourceTables.GetIntAt(1025))), (StringSplitOptions)ResourceTables.GetIntAt(1));
        }

        public static PropertyList BuildAssemblyInfo(Assembly assembly)
        {
            PropertyList info = InstanceHolder359.Create();
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22237), ResourceTables.GetIntAt(1026)), StringHelper2.Describe(assembly));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22244), ResourceTables.GetIntAt(1027)), (object)AssemblyVersionReader.Read(assembly));
            // The file version is read only when a location is present. Any failure while loading
            // it drops just that entry and leaves the rest of the report intact.
            if (!BoolConverter.IsEmpty(AssemblyLocationReader.Read(assembly)))
            {
                try
                {
                    FileVersionInfo versionInfo = VersionInfoLoader.Load(AssemblyLocationReader.Read(assembly));
                    InstanceHolder347.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22270), ResourceTables.GetIntAt(1028)), FileVersionReader.Read(versionInfo));
                }
                catch (Exception)
                {
                }
            }
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22296), ResourceTables.GetIntAt(1029)), (object)AssemblyDetailReader.Read(assembly));
            return info;
        }

        /// <summary>
        /// Nothing here catches exceptions, so one failing reader aborts the whole report.
        /// </summary>
        public static PropertyList BuildProcessInfo(Process process)
        {
            PropertyList info = InstanceHolder359.Create();
            InstanceHolder347.Add(info, StringResolver.Resolve(ConstantsHelper.Get(32017), ResourceTables.GetIntAt(621)), InstanceHolder410.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22327), ResourceTables.GetIntAt(1030)), (object)ProcessReader1.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22383), ResourceTables.GetIntAt(1031)), (object)InstanceHolder473.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22427), ResourceTables.GetIntAt(1032)), (object)InstanceHolder471.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22456), ResourceTables.GetIntAt(1033)), (object)ProcessReader2.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(22509), ResourceTables.GetIntAt(526)), (object)InstanceHolder472.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(43011), ResourceTables.GetIntAt(1034)), (object)ProcessReader3.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(43077), ResourceTables.GetIntAt(1035)), (object)ProcessReader4.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(43121), ResourceTables.GetIntAt(1036)), (object)ProcessReader5.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(43185), ResourceTables.GetIntAt(1037)), (object)ProcessReader6.Read(process));
            InstanceHolder349.Add(info, StringResolver.Resolve(ConstantsHelper.Get(43262), ResourceTables.GetIntAt(1038)), (object)ProcessReader7.Read(process));
            return info;
        }
    }
}
