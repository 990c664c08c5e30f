/*
 * Gathers a description of the host machine from system queries, and provides kernel32
 * declarations and Win32 error-text helpers. Licensing finds an assembly through two lookups in
 * turn and reads a version string from its attributes. HardwareInfo's properties each build a
 * command and a filter list from resolved strings and pass them to SingletonHolder320.wyk or
 * InstanceHolder357.vmy. Each property then reduces the result to its first entry, a sum, the
 * whole array or an empty or zero default. The properties keep no fields of their own, so a read
 * depends only on what those query helpers return at that moment.
 */
namespace App.Storage {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;

    internal static class Licensing
    {
        /// <summary>
        /// AssemblyLocator.pac is tried first and alf.ozm only when it yields null; if both are
        /// null the result is empty. On the found assembly, a file-version attribute takes
        /// precedence over an informational-version attribute, and an empty string comes back when
        /// neither is declared.
        /// </summary>
        internal static string GetProductVersion()
        {
            Assembly assemblyObj = AssemblyLocator.pac();
            if (assemblyObj == null)
            {
                assemblyObj = alf.ozm();
            }
            if (assemblyObj == null)
            {
                return string.Empty;
            }

            // Passing false for inherit limits the lookup to attributes declared on this assembly
            // itself; the double cast through object turns the returned object[] into the typed
            // array.
            AssemblyFileVersionAttribute[] fileVersions = (AssemblyFileVersionAttribute[])(object)assemblyObj.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            if (fileVersions != null && fileVersions.Length != 0)
            {
                return SingletonHolder233.wrs(fileVersions[0]);
            }

            AssemblyInformationalVersionAttribute[] informationalVersions = (AssemblyInformationalVersionAttribute[])(object)assemblyObj.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
            if (informationalVersions != null && informationalVersions.Length != 0)
            {
                return fos.zgi(informationalVersions[0]);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// A CryptoProvider whose members query the machine on every read; Instance is created once by
    /// the static constructor and shared, but the public constructor still allows separate
    /// instances.
    /// </summary>
    internal sealed class HardwareInfo : CryptoProvider
    {
        public static readonly CryptoProvider Instance;
        static HardwareInfo()
        {
            Instance = new HardwareInfo();
        }
        public HardwareInfo()
        {
        }
        /// <summary>
        /// The system UUID, board serial and BIOS version joined; each is queried again on read.
        /// </summary>
        public override string Fingerprint
        {
            get
            {
                // No separator is inserted and an empty part simply drops out, so the result
                // depends on this order; reordering the three parts changes the fingerprint of
                // every machine.
                return string.Concat(SystemUuid, BaseBoardSerial, BiosVersion);
            }
        }
        public string ProcessorName
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(45444), ResourceTables.GetIntAt(1209));
                // The filter array takes its size from the resource table, and only the first two
                // slots are filled here, with two different filters.
                string[] filters = new string[ResourceTables.GetIntAt(4)];
                filters[0] = StringResolver.tuz(ConstantsHelper.occ(31574), ResourceTables.GetIntAt(610));
                filters[1] = StringResolver.tuz(ConstantsHelper.occ(31612), ResourceTables.GetIntAt(611));
                string[] strs = SingletonHolder320.wyk(command, filters);
                // An empty query result becomes an empty string; otherwise only the first match is
                // kept and any further matches are ignored.
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string BaseBoardSerial
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(45612), ResourceTables.GetIntAt(1210));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(30982), ResourceTables.GetIntAt(601)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string BiosVersion
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(45724), ResourceTables.GetIntAt(1211));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(31091), ResourceTables.GetIntAt(605)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string SystemUuid
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(45847), ResourceTables.GetIntAt(1212));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(45968), ResourceTables.GetIntAt(1213)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public long TotalCapacity
        {
            get
            {
                try
                {
                    // Sums one column over every returned row; for example, rows holding 500 and
                    // 250 give 750. Convert.ToInt64 treats a null cell as 0.
                    IEnumerable<Dictionary<string, object>> rows = InstanceHolder357.vmy(StringResolver.tuz(ConstantsHelper.occ(46001), ResourceTables.GetIntAt(1214)));
                    long total = 0;
                    foreach (Dictionary<string, object> current in rows)
                    {
                        total += Convert.ToInt64(current[StringResolver.tuz(ConstantsHelper.occ(46167), ResourceTables.GetIntAt(695))]);
                    }
                    return total;
                }
                catch (Exception)
                {
                }
                return 0L;
            }
        }
        public long ProcessWorkingSet
        {
            get
            {
                Process process = Process.GetCurrentProcess();
                // A null process falls back to the value from fow.zgq; otherwise
                // InstanceHolder471.vvs derives the figure from the process object.
                if (process == null)
                {
                    return fow.zgq();
                }
                return InstanceHolder471.vvs(process);
            }
        }
        public int ProcessorCount
        {
            get
            {
                try
                {
                    // Only the first row is read because the loop returns at once; no rows, or any
                    // exception, yields 0.
                    foreach (Dictionary<string, object> current in InstanceHolder357.vmy(StringResolver.tuz(ConstantsHelper.occ(46233), ResourceTables.GetIntAt(1215))))
                    {
                        return Convert.ToInt32(current[StringResolver.tuz(ConstantsHelper.occ(46370), ResourceTables.GetIntAt(1216))]);
                    }
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }
        public int ProcessorSpeed
        {
            get
            {
                try
                {
                    // Uses the same first-row pattern as ProcessorCount with a different query and
                    // column; a string cell such as "2400" is parsed by Convert.ToInt32.
                    foreach (Dictionary<string, object> current in InstanceHolder357.vmy(StringResolver.tuz(ConstantsHelper.occ(46443), ResourceTables.GetIntAt(1217))))
                    {
                        return Convert.ToInt32(current[StringResolver.tuz(ConstantsHelper.occ(32395), ResourceTables.GetIntAt(632))]);
                    }
                }
                catch (Exception)
                {
                }
                return 0;
            }
        }
        public string DiskSerial
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(46619), ResourceTables.GetIntAt(1218));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(32281), ResourceTables.GetIntAt(629)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string MotherboardSerial
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(46721), ResourceTables.GetIntAt(1219));
                // Uses the same filter as BaseBoardSerial but a different command, so the two
                // properties can return different values on the same machine.
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(30982), ResourceTables.GetIntAt(601)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string ComputerModel
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(46853), ResourceTables.GetIntAt(1220));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(32315), ResourceTables.GetIntAt(630)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string ComputerVendor
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(46948), ResourceTables.GetIntAt(1221));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(47087), ResourceTables.GetIntAt(1222)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string[] MacAddresses
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(34826), ResourceTables.GetIntAt(672));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(34957), ResourceTables.GetIntAt(1223)) };
                // The full result array is returned unchanged, so callers receive every match and
                // must handle an empty array.
                return SingletonHolder320.wyk(command, filters);
            }
        }
        public string[] IpAddresses
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(34984), ResourceTables.GetIntAt(1224));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(31150), ResourceTables.GetIntAt(606)) };
                return SingletonHolder320.wyk(command, filters);
            }
        }
        public string[] DriveLetters
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(35367), ResourceTables.GetIntAt(1225));
                // Shares its filter with MacAddresses, GpuName and OsSerial; only the command
                // differs among these properties.
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(34957), ResourceTables.GetIntAt(1223)) };
                return SingletonHolder320.wyk(command, filters);
            }
        }
        public string GpuName
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(35765), ResourceTables.GetIntAt(1226));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(34957), ResourceTables.GetIntAt(1223)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public string OsSerial
        {
            get
            {
                string command = StringResolver.tuz(ConstantsHelper.occ(35900), ResourceTables.GetIntAt(1227));
                string[] filters = { StringResolver.tuz(ConstantsHelper.occ(34957), ResourceTables.GetIntAt(1223)) };
                string[] strs = SingletonHolder320.wyk(command, filters);
                if (strs.Length == 0)
                    return string.Empty;
                return strs[0];
            }
        }
        public IDictionary<string, object> FirstRecord
        {
            get
            {
                // Hands back the first row dictionary itself rather than a copy. Unlike the
                // numeric properties there is no try/catch here, so a query failure reaches the
                // caller.
                foreach (Dictionary<string, object> current in InstanceHolder357.vmy(StringResolver.tuz(ConstantsHelper.occ(35990), ResourceTables.GetIntAt(1228))))
                {
                    return current;
                }
                // When the query returns no rows, the result comes from SingletonHolder040.wcw
                // instead of null.
                return SingletonHolder040.wcw();
            }
        }
    }

    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the runtime stack walk for unmanaged-code permission on
    /// each call. HostProtection marks the class for hosts that restrict resources which may leak
    /// if a thread is aborted.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, HostProtection(SecurityAction.LinkDemand, MayLeakOnAbort = true)]
    internal static class NativeMethods2
    {
        /// <summary>
        /// The struct is passed by ref, so its field order and sizes must match the native layout
        /// that GetSystemInfo fills in.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetSystemInfo", SetLastError = true)]
        internal static extern void GetSystemInfo(ref SystemInformation p0);

        [DllImport("kernel32.dll", EntryPoint = "CreateFileMapping", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr CreateFileMapping(IntPtr p0, IntPtr p1, int p2, uint p3, uint p4, string p5);

        [DllImport("kernel32.dll", EntryPoint = "OpenFileMapping", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr OpenFileMapping(int p0, bool p1, string p2);

        [DllImport("kernel32.dll", EntryPoint = "FlushViewOfFile", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool FlushViewOfFile(IntPtr p0, IntPtr p1);

        [DllImport("kernel32.dll", EntryPoint = "MapViewOfFile", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr MapViewOfFile(IntPtr p0, int p1, uint p2, uint p3, IntPtr p4);

        [DllImport("kernel32.dll", EntryPoint = "UnmapViewOfFile", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool UnmapViewOfFile(IntPtr p0);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr p0);

        /// <summary>
        /// Copies p2 bytes from the address in p1 to the address in p0; SetLastError is not
        /// requested, so Marshal.GetLastWin32Error carries no result from this call.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
        internal static extern void RtlMoveMemory(IntPtr p0, IntPtr p1, uint p2);

        [DllImport("kernel32.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto)]
        internal static extern int FormatMessage(int p0, IntPtr p1, int p2, int p3, StringBuilder p4, int p5, IntPtr p6);

        /// <summary>
        /// Sets the bits of a fixed mask from the resource table on top of e. Bitwise OR makes a
        /// repeat call leave the value unchanged, so passing an already-marked code through again
        /// is harmless.
        /// </summary>
        internal static int ApplyErrorFacility(int e)
        {
            return ResourceTables.GetIntAt(1229) | e;
        }

        internal static string GetErrorMessage(int e)
        {
            // FormatMessage returns the number of characters it wrote, and 0 on failure. The
            // buffer's capacity is passed as the size limit, so the message cannot exceed what the
            // StringBuilder holds.
            StringBuilder buffer = new StringBuilder(ResourceTables.GetIntAt(150));
            if (FormatMessage(ResourceTables.GetIntAt(1230), IntPtr.Zero, e, 0, buffer, buffer.Capacity, IntPtr.Zero) != 0)
            {
                return buffer.ToString();
            }
            // When no system text is found, the numeric code is placed into a format string as
            // argument {0}, so a message is always returned.
            return string.Format(StringResolver.tuz(ConstantsHelper.occ(36104), ResourceTables.GetIntAt(1231)), (object)e);
        }

        /// <summary>
        /// Mirrors the native SYSTEM_INFO structure in sequential layout. OemId covers the native
        /// union of processor architecture and a reserved word. The IntPtr fields follow the
        /// process's pointer size, so the struct's total size differs between 32-bit and 64-bit
        /// processes.
        /// </summary>
        internal struct SystemInformation
        {
            internal int OemId;
            internal int PageSize;
            internal IntPtr MinimumApplicationAddress;
            internal IntPtr MaximumApplicationAddress;
            internal IntPtr ActiveProcessorMask;
            internal int NumberOfProcessors;
            internal int ProcessorType;
            internal int AllocationGranularity;
            internal short ProcessorLevel;
            internal short ProcessorRevision;
        }
    }
}
