using System;
using System.Management;

namespace App.Storage
{
    /// <summary>
    /// Holds bit flags describing the host, filled by a WMI probe. Each Has property tests one bit,
    /// and AnyFlagSet tests all of them together.
    /// </summary>
    internal sealed class HostProbe
    {
        private static int flags;

        /// <summary>
        /// A static constructor runs once, before the first member of the type is used. Whatever
        /// flags exist at that point are what every property reports.
        /// </summary>
        static HostProbe()
        {
            HostProbe.Probe();
        }

        public static bool HasFlagOne
        {
            get
            {
                return (flags & 1) != 0;
            }
        }

        public static bool HasFlagFour
        {
            get
            {
                return (flags & ResourceTables.GetIntAt(4)) != 0;
            }
        }

        public static bool HasFlagThirteen
        {
            get
            {
                return (flags & ResourceTables.GetIntAt(13)) != 0;
            }
        }

        public static bool HasFlagSix
        {
            get
            {
                return (flags & ResourceTables.GetIntAt(6)) != 0;
            }
        }

        public static bool AnyFlagSet
        {
            get
            {
                return flags != 0;
            }
        }

        /// <summary>
        /// Returns empty when no flag is set or when none of the readers match. The readers are
        /// checked in a fixed order and the first match decides the text, so reordering them
        /// changes which text wins when several bits are set.
        /// </summary>
        public static string Report
        {
            get
            {
                if (!HostProbe.AnyFlagSet)
                {
                    return string.Empty;
                }
                if (HostProbe.HasFlagOne)
                {
                    return StringResolver.Resolve(ConstantsHelper.Lookup(36267), ResourceTables.GetIntAt(1233));
                }
                if (HostProbe.HasFlagFour)
                {
                    return StringResolver.Resolve(ConstantsHelper.Lookup(36276), ResourceTables.GetIntAt(1234));
                }
                if (HostProbe.HasFlagSix)
                {
                    return StringResolver.Resolve(ConstantsHelper.Lookup(36290), ResourceTables.GetIntAt(1235));
                }
                if (HostProbe.HasFlagThirteen)
                {
                    return StringResolver.Resolve(ConstantsHelper.Lookup(36323), ResourceTables.GetIntAt(1236));
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Every failure is swallowed, including WMI being unavailable or a query being refused.
        /// Bits already set stay set, and a host that cannot be queried looks the same as one with
        /// no flags.
        /// </summary>
        private static void Probe()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(new SelectQuery(StringResolver.Resolve(ConstantsHelper.Lookup(36352), ResourceTables.GetIntAt(1237))));
                try
                {
                    ManagementObjectCollection results = searcher.Get();
                    ManagementObjectCollection.ManagementObjectEnumerator enumerator;
                    try
                    {
                        enumerator = results.GetEnumerator();
                        try
                        {
                            // Each test breaks out after setting its bit, so this loop adds at
                            // most one bit. Items after the first match are never examined.
                            while (enumerator.MoveNext())
                            {
                                ManagementBaseObject item = enumerator.Current;
                                // The normalized value is used only by the first two tests. The
                                // third test reads a different property without normalizing it and
                                // compares with a StringComparison taken from the table.
                                string value = Convert.ToString(item.GetPropertyValue(StringResolver.Resolve(ConstantsHelper.Lookup(31091), ResourceTables.GetIntAt(605)))).ToLowerInvariant();
                                if (string.Equals(value, StringResolver.Resolve(ConstantsHelper.Lookup(36473), ResourceTables.GetIntAt(1238))))
                                {
                                    flags |= 1;
                                    break;
                                }
                                if (value.Contains(StringResolver.Resolve(ConstantsHelper.Lookup(36537), ResourceTables.GetIntAt(1210))))
                                {
                                    flags |= ResourceTables.GetIntAt(4);
                                    break;
                                }
                                if (string.Equals(StringResolver.Resolve(ConstantsHelper.Lookup(36290), ResourceTables.GetIntAt(1235)), Convert.ToString(item.GetPropertyValue(StringResolver.Resolve(ConstantsHelper.Lookup(36554), ResourceTables.GetIntAt(1239)))), (StringComparison)ResourceTables.GetIntAt(13)))
                                {
                                    flags |= ResourceTables.GetIntAt(6);
                                    break;
                                }
                            }
                        }
                        finally
                        {
                            // Resources are released innermost first: enumerator, then collection,
                            // then searcher. The finally blocks keep that order even when a read
                            // throws.
                            if (enumerator != null)
                            {
                                enumerator.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        if (results != null)
                        {
                            results.Dispose();
                        }
                    }
                    // The second query runs only when bit 1 is set. The bit it can add therefore
                    // never appears without bit 1.
                    if ((flags & 1) != 0)
                    {
                        ManagementObjectSearcher secondSearcher = new ManagementObjectSearcher(new SelectQuery(StringResolver.Resolve(ConstantsHelper.Lookup(36570), ResourceTables.GetIntAt(1240))));
                        try
                        {
                            ManagementObjectCollection secondResults = secondSearcher.Get();
                            try
                            {
                                // The same enumerator variable is reused for the second query. It
                                // is only reassigned after the first one has been disposed.
                                enumerator = secondResults.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        if (Convert.ToString(enumerator.Current.GetPropertyValue(StringResolver.Resolve(ConstantsHelper.Lookup(31612), ResourceTables.GetIntAt(611)))).Contains(StringResolver.Resolve(ConstantsHelper.Lookup(36653), ResourceTables.GetIntAt(1241))))
                                        {
                                            flags |= ResourceTables.GetIntAt(5);
                                            break;
                                        }
                                    }
                                }
                                finally
                                {
                                    if (enumerator != null)
                                    {
                                        enumerator.Dispose();
                                    }
                                }
                            }
                            finally
                            {
                                if (secondResults != null)
                                {
                                    secondResults.Dispose();
                                }
                            }
                        }
                        finally
                        {
                            if (secondSearcher != null)
                            {
                                secondSearcher.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    if (searcher != null)
                    {
                        searcher.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs a state loop until a branch returns. Branches that do not match a code move to
        /// another state, and unknown states reload the starting state. Several input codes return
        /// the same expression, so the mapping is not one-to-one.
        /// </summary>
        internal static int MapCode(int code)
        {
            int state = ResourceTables.GetIntAt(119);
            while (true)
            {
                switch ((state ^ ResourceTables.GetIntAt(340)) + 149)
                {
                    case 0:
                        if (code == -(-ResourceTables.GetIntAt(1244) + ResourceTables.GetIntAt(1245)))
                        {
                            return -((~ResourceTables.GetIntAt(296)) >> ResourceTables.GetIntAt(14));
                        }
                        state = -11;
                        break;
                    case 1:
                        switch (code - (~ResourceTables.GetIntAt(1242) - ResourceTables.GetIntAt(1243)))
                        {
                            case 0:
                                return ~ResourceTables.GetIntAt(1250) - ResourceTables.GetIntAt(1251);
                            case 1:
                                return (ResourceTables.GetIntAt(1252) - ResourceTables.GetIntAt(1253)) << ResourceTables.GetIntAt(5);
                        }
                        state = -13;
                        break;
                    case 2:
                        switch (code - ((-ResourceTables.GetIntAt(1246)) ^ ResourceTables.GetIntAt(1247)))
                        {
                            case 0:
                                return -(((-ResourceTables.GetIntAt(1256)) << 1) ^ ResourceTables.GetIntAt(1257));
                            case 1:
                            case 4:
                            case 5:
                                return -(~ResourceTables.GetIntAt(1260)) + ResourceTables.GetIntAt(1261);
                            case 2:
                                return ~(ResourceTables.GetIntAt(1258) ^ ResourceTables.GetIntAt(1259));
                            case 3:
                                return ~(-ResourceTables.GetIntAt(1248)) + ResourceTables.GetIntAt(1249);
                            case 6:
                                return (-ResourceTables.GetIntAt(1254) + ResourceTables.GetIntAt(1255)) >> ResourceTables.GetIntAt(79);
                        }
                        state = ResourceTables.GetIntAt(123);
                        break;
                    case 3:
                        return -(~ResourceTables.GetIntAt(1260)) + ResourceTables.GetIntAt(1261);
                    default:
                        state = ResourceTables.GetIntAt(119);
                        break;
                }
            }
        }
    }
}
