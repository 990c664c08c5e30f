/*
 * Lazily filters License3 items against the assembly of a given type, keeping keyless items and
 * dropping items with a key that matches. The constructor reduces the type to its assembly name as
 * a Cookie descriptor. Each enumeration re-reads the source. A key matches when its parsed name
 * equals the descriptor's or fits it as a * or ? pattern, then its optional Domain and Path also
 * agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace App.Storage
{
    internal sealed class FilteredSequence : IEnumerable<License3>, IEnumerable
    {
        private IEnumerable source;

        private Cookie descriptor;

        public static IEnumerable<License3> Filter(IEnumerable<License3> items, Type type)
        {
            // A null type means no filtering, and the original sequence object is returned as is.
            if (type == null)
            {
                return items;
            }
            return new FilteredSequence(items, type);
        }

        private FilteredSequence(IEnumerable items, Type type)
        {
            if (items == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(29988), ResourceTables.GetIntAt(665)));
            }
            source = items;
            // Only the assembly name is kept, so all types from one assembly filter alike.
            descriptor = AssemblyCookie.FromName(type.Assembly.GetName());
        }

        public IEnumerator<License3> GetEnumerator()
        {
            foreach (License3 item in source)
            {
                // An item is dropped only when at least one of its keys matches.
                if (item.Keys == null || item.Keys.Count == 0 || !Matches(item))
                {
                    yield return item;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private bool Matches(License3 assignment)
        {
            VersionSpec version = default(VersionSpec);
            if (assignment == null)
            {
                throw new ArgumentNullException(StringResolver.tuz(ConstantsHelper.occ(22110), ResourceTables.GetIntAt(1021)));
            }
            IEnumerator<string> keys = assignment.Keys.GetEnumerator();
            try
            {
                while (keys.MoveNext())
                {
                    Cookie entry = Cookie.Parse(keys.Current);
                    if (!string.Equals(descriptor.Name, entry.Name, (StringComparison)ResourceTables.GetIntAt(13)))
                    {
                        // Example: key name Foo.* becomes ^Foo\..*$ and matches Foo.Core
                        // case-insensitively; a name without * or ? skips the key.
                        if (!(entry.Name.IndexOfAny(new[] { '*', '?' }) >= 0) || !new Regex("^" + Regex.Escape(entry.Name).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase).IsMatch(descriptor.Name))
                        {
                            continue;
                        }
                    }
                    // A null Domain on the key accepts any descriptor.
                    if (entry.Domain != null)
                    {
                        if (descriptor.Domain == null || !string.Equals(entry.Domain, descriptor.Domain, (StringComparison)ResourceTables.GetIntAt(13)))
                        {
                            continue;
                        }
                    }
                    if (entry.Path != null)
                    {
                        // An unparsable Path rejects this key instead of throwing.
                        if (descriptor.Path == null || !VersionSpec.TryParse(entry.Path, out version) || !version.MatchesVersion(descriptor.Path))
                        {
                            continue;
                        }
                    }
                    // The first key passing all checks decides the match.
                    return true;
                }
            }
            finally
            {
                if (keys != null)
                {
                    keys.Dispose();
                }
            }
            return false;
        }
    }
}
