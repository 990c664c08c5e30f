using System;
using System.Collections;
using System.Collections.Generic;

namespace App.Storage
{
    internal sealed class FilteredSequence : IEnumerable<License3>, IEnumerable
    {
        private IEnumerable source;

        private Cookie descriptor;

        /// <summary>
        /// A null type means no filtering, so the input sequence comes back unchanged.
        /// </summary>
        public static IEnumerable<License3> Filter(IEnumerable<License3> items, Type type)
        {
            if (type == null)
            {
                return items;
            }
            return fej.yls(items, type);
        }

        internal FilteredSequence(IEnumerable items, Type type)
        {
            if (items == null)
            {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(29988), ResourceTables.GetIntAt(665)));
            }
            source = items;
            // The descriptor is built once here and reused for every item tested.
            descriptor = fem.yly(fel.ylw(fek.ylu(type)));
        }

        public IEnumerator<License3> GetEnumerator()
        {
            // Filtering is lazy: the source is walked again on each enumeration.
            foreach (License3 item in source)
            {
                // Items with no entry list or an empty one are kept untested.
                if (LicenseKeysReader.tvf(item) == null || evy.xuw(LicenseKeysReader.tvf(item)) == 0 || !fet.ymm(this, item))
                {
                    yield return item;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return feo.ymc(this);
        }

        /// <summary>
        /// An entry matches on name or secondary name; any part it sets must also be present and
        /// agree in the descriptor.
        /// </summary>
        internal bool Matches(License3 assignment)
        {
            VersionSpec version = default(VersionSpec);
            if (assignment == null)
            {
                throw ExceptionFactory.tvb(StringResolver.tuz(ConstantsHelper.occ(22110), ResourceTables.GetIntAt(1021)));
            }
            IEnumerator<string> keys = SingletonHolder273.wuu(LicenseKeysReader.tvf(assignment));
            try
            {
                while (EnumeratorMoveHelper.qau(keys))
                {
                    Cookie entry = SingletonHolder237.wsa(SingletonHolder274.wuw(keys));
                    if (!SingletonHolder347.xam(exx.xyu(descriptor), exx.xyu(entry), (StringComparison)ResourceTables.GetIntAt(13)))
                    {
                        if (!ezv.ycq(exx.xyu(entry)) || !fep.yme(ezw.ycs(exx.xyu(entry)), exx.xyu(descriptor)))
                        {
                            continue;
                        }
                    }
                    // A null part in the entry accepts anything.
                    if (exw.xys(entry) != null)
                    {
                        if (exw.xys(descriptor) == null || !eym.xzy(exw.xys(entry), exw.xys(descriptor), (StringComparison)ResourceTables.GetIntAt(13)))
                        {
                            continue;
                        }
                    }
                    if (exu.xyo(entry) != null)
                    {
                        // The entry's text must convert to a version compatible with the
                        // descriptor's.
                        if (exu.xyo(descriptor) == null || !feq.ymg(exu.xyo(entry), ref version) || !fer.ymi(version, exu.xyo(descriptor)))
                        {
                            continue;
                        }
                    }
                    return true;
                }
            }
            finally
            {
                // Runs on the early return too, so the enumerator is always released.
                if (keys != null)
                {
                    DisposeHelper.pbw(keys);
                }
            }
            return false;
        }
    }
}
